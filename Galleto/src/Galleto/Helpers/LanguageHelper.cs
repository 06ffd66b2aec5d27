/*
 * Provides the text shown in the user interface for the selected language. Each key is looked up
 * in a dictionary that is built on first use and then kept in a static field. The language comes
 * from the stored settings. English text is compiled into the code, and the other supported
 * languages are read from one XML file each in a lang folder beside the executable. When that file
 * is missing, the English table is used instead. Callers pass a key to GetText and get back the
 * translated text, or the key itself when no entry exists. ClearLoadedLanguage drops the cache so
 * the next lookup rebuilds it, and GetLanguageList turns the language enum into entries for a
 * selection list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;

namespace Galleto.Helpers
{
    /// <summary>
    /// All state is static and shared by the whole process. The cached dictionary is filled lazily
    /// by the Keywords getter rather than by a static constructor, so nothing is read from the
    /// settings or from disk until the first lookup.
    /// </summary>
    public static class LanguageHelper
    {
        #region Private Properties
        /// <summary>
        /// Holds the key-to-text pairs for the current language. Null means not loaded yet, which
        /// is both the starting state and the state ClearLoadedLanguage restores.
        /// </summary>
        private static Dictionary<string, string> keywords = null;
        /// <summary>
        /// Folder holding the translated XML files, computed once when the type is initialised as a
        /// lang subfolder of the executable's directory. GetKeywords appends the enum member name
        /// plus .xml, so German maps to lang\German.xml.
        /// </summary>
        private static string languageFilePath = Path.Combine(Application.StartupPath, "lang");
        /// <summary>
        /// Every read of the texts goes through this property, so the cache is loaded on demand.
        /// </summary>
        private static Dictionary<string, string> Keywords
        {
            get
            {
                // Only null triggers a load. An empty dictionary returned by LoadLanguage for an
                // unhandled language is still not null, so it is cached and not reloaded on each
                // call.
                if (keywords == null)
                {
                    keywords = LoadLanguage();
                }

                return keywords;
            }
            // The setter exists so ClearLoadedLanguage can reset the cache. After null is
            // assigned, the next get calls LoadLanguage again, which reads the language currently
            // stored in the settings.
            set
            {
                keywords = value;
            }
        }
        #endregion Private Properties

        #region Public Methods
        /// <summary>
        /// Resolves a key to its text in the current language. Lookups use the dictionary's default
        /// comparer, which is case-sensitive, so "home" does not match "Home" and is returned
        /// unchanged. Entries whose text holds {0}-style placeholders come back as stored, with the
        /// placeholders still unfilled.
        /// </summary>
        public static string GetText(string keyword)
        {
            // Null, empty and whitespace-only keys return an empty string before the cache is
            // touched, so such a call never causes a language load.
            if (String.IsNullOrWhiteSpace(keyword))
            {
                return string.Empty;
            }

            // text that is not a key (a message passed through as it is) is shown unchanged
            return Keywords.TryGetValue(keyword, out string text) ? text : keyword;
        }

        /// <summary>
        /// Builds one LanguageEntity per member of the language enum, in the order Enum.GetValues
        /// returns them, which is sorted by underlying value. A new list is built on every call and
        /// nothing is cached.
        /// </summary>
        public static List<LanguageEntity> GetLanguageList()
        {
            List<LanguageEntity> list = new List<LanguageEntity>();
            LanguageEntity model = null;

            var values = Enum.GetValues(typeof(Galleto.Enums.EnumLanguage));
            if (values != null)
            {
                foreach (var val in values)
                {
                    // The boxed value's ToString gives the member name, which is also the name of
                    // the public static field on the enum type that carries the member's
                    // attributes.
                    FieldInfo fi = val.GetType().GetField(val.ToString());
                    // With inherit set to false, only attributes written directly on the member
                    // are found. When the member has no DescriptionAttribute, the result is an
                    // empty array rather than null, so the Length check below is enough.
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    model = new LanguageEntity();
                    model.Name = val.ToString();

                    // A Description that is present but empty falls back to the member name, just
                    // like a missing attribute. A member without a usable description therefore
                    // shows its identifier.
                    if (attributes.Length > 0 && !String.IsNullOrEmpty(attributes[0].Description))
                    {
                        model.Description = attributes[0].Description;
                    }
                    else
                    {
                        model.Description = val.ToString();
                    }

                    list.Add(model);
                }

            }

            return list;
        }

        /// <summary>
        /// Drops the cached texts without reloading them; the next GetText call rebuilds them from
        /// the current setting. Nothing else in this class invalidates the cache, so a changed
        /// language only takes effect after this is called.
        /// </summary>
        public static void ClearLoadedLanguage()
        {
            Keywords = null;
        }

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Chooses where the texts come from based on the stored language. English uses the
        /// compiled table, four other languages use their XML files, and any other enum value gets
        /// the empty dictionary created first. With an empty dictionary, GetText returns every key
        /// as is, for example "TestConnection" instead of "Test Connection".
        /// </summary>
        private static Dictionary<string, string> LoadLanguage()
        {
            // Starting with an empty dictionary means the default branch still returns a non-null
            // result. That keeps the Keywords getter from rebuilding the cache on every lookup.
            Dictionary<string, string> keywordList = new Dictionary<string, string>();
            var language = GetApplicationLanguage();
            switch (language)
            {
                case Galleto.Enums.EnumLanguage.English:
                    keywordList = GetEnglishKeywords();
                    break;

                // These four languages share one loader that uses the member name to pick the
                // file. Adding another language therefore needs an enum member, a case here and a
                // matching XML file in the lang folder.
                case Galleto.Enums.EnumLanguage.German:
                case Galleto.Enums.EnumLanguage.French:
                case Galleto.Enums.EnumLanguage.Spanish:
                case Galleto.Enums.EnumLanguage.Turkish:
                    keywordList = GetKeywords(language);
                    break;

                default:
                    break;
            }

            return keywordList;
        }

        /// <summary>
        /// Reads the language from the settings. It starts from English and keeps English when the
        /// value cannot be read or is blank.
        /// </summary>
        private static Galleto.Enums.EnumLanguage GetApplicationLanguage()
        {
            string language = string.Empty;
            Galleto.Enums.EnumLanguage enumLanguage = Galleto.Enums.EnumLanguage.English;
            try
            {
                // Lang may be null, which the null-conditional call turns into a null string. A
                // SQLiteException raised while reading the settings is swallowed, leaving language
                // empty so English is kept. Other exception types propagate to whoever first
                // touched Keywords.
                language = Helpers.SettingsHelper.Settings.Lang?.ToString();
            }
            catch (SQLiteException)
            {
            }

            // TryParse matches member names case-sensitively and also accepts numeric strings.
            // When parsing fails, it writes the enum's zero value into enumLanguage. So the
            // English value assigned above only survives when the setting is blank or could not be
            // read.
            if (!String.IsNullOrWhiteSpace(language))
            {
                Enum.TryParse<Galleto.Enums.EnumLanguage>(language, out enumLanguage);
            }
            return enumLanguage;
        }

        /// <summary>
        /// Returns the built-in English table, creating a new dictionary on every call. It serves
        /// both the English setting and the fallback when a translation file is missing.
        /// </summary>
        private static Dictionary<string, string> GetEnglishKeywords()
        {
            // The keys are the identifiers passed to GetText and must be unique, because the
            // collection initializer calls Add and a duplicate throws ArgumentException when this
            // method runs. Some values are composite format strings with {0}, {1} and {2}
            // placeholders, and some contain \n or \r\n line breaks that are shown as written. A
            // key added here should also go into each XML file, since a key missing from a loaded
            // translation shows as the raw key, not as this English text.
            return new Dictionary<string, string>()
            {
                #region Labels
                {"Home", "Home"},
                {"Sync", "Sync"},
                {"Calendar", "Calendar"},
                {"Contact", "Contact"},
                {"Task", "Task"},
                {"Configuration", "Configuration"},
                {"Tools", "Tools"},
                {"Help", "Help"},
                {"New", "New"},
                {"List", "List"},
                {"Basic", "Basic"},
                {"Advanced", "Advanced"},
                {"Logs", "Logs"},

                //New-Ribbon-Names
                {"Settings", "Settings"},
                {"Errors", "Errors"},
                {"Backup", "Backup"},
                {"Restore", "Restore"},
                {"Support", "Support"},
                {"Update", "Update"},
                {"Upgrade", "Upgrade"},
                {"About", "About"},
                {"License", "License"},
                {"Calendars", "Calendars"},
                {"Contacts", "Contacts"},
                {"Tasks", "Tasks"},
                {"Status", "Status"},
                {"Idle", "Idle"},
                {"Syncing", "Syncing"},
                {"Exit", "Exit"},
                {"Open", "Open"},
                {"Running", "Running"},
                //DialogButtons
                {"TestConnection", "Test Connection"},
                {"Save", "Save"},
                {"Cancel", "Cancel"},
                {"Refresh", "Refresh"},
                {"Edit", "Edit"},
                {"Delete", "Delete"},
                {"ServerItems", "Server Items"},
                {"OutlookItems", "Outlook Items"},
                {"ImportToServer", "Import to Server"},
                {"ImportToOutlook", "Import to Outlook"},
                {"Previous", "Previous"},
                {"Next", "Next"},
                {"Connect", "Connect"},
                {"CreateFolder", "Create Folder"},
                {"Create", "Create"},
                {"ClearLog", "Clear Log"},
                {"Copy", "Copy"},
                {"SelectAll", "Select All"},
                {"FullScreen", "Full Screen"},
                {"NormalScreen", "Normal Screen"},
                {"Send", "Send"},
                {"DeleteItem", "Delete Item"},
                {"DeleteItemAndLog", "Delete Item and Log"},
                {"ExportItem", "Export Item"},
                {"ClearItemHistory", "Clear Item History"},
                {"BackupAll", "Backup All"},
                {"BackupOutlook", "Backup Outlook"},
                {"BackupDav", "Backup DAV Server"},
                {"Start", "Start"},

                //DialogCheckBoxes
                {"RememberMe", "Remember Me"},
                {"UseSSL", "Use SSL"},
                {"EnableDebug", "Enable debug"},
                {"EnableEventReminder", "Enable reminders for past events"},
                {"CheckStartupUpdate", "Check for updates on startup"},

                //DialogTitle
                {"NewCalendar", "New Calendar"},
                {"EditCalendar", "Edit Calendar"},
                {"OutlookCalendarFolder", "Outlook Calendar Folder"},
                {"DavCalendarFolderUrl", "DAV Calendar Folder URL"},
                {"NewTask", "New Task"},
                {"EditTask", "Edit Task"},
                {"OutlookTaskFolder", "Outlook Task Folder"},
                {"DavTaskFolderUrl", "DAV Task Folder URL"},
                {"NewContact", "New Contact"},
                {"EditContact", "Edit Contact"},
                {"OutlookContactFolder", "Outlook Contact Folder"},
                {"DavContactFolderUrl", "DAV Contact Folder URL"},

                //TextBoxes
                {"Username", "Username"},
                {"Password", "Password"},
                {"TransferType", "Transfer Type"},
                {"DavFolderDisplayName", "DAV Folder Display Name"},
                {"Hostname", "Hostname"},
                {"Port", "Port"},

                //Tabs
                {"BasicConfiguration", "Basic Configuration"},
                {"DavServer", "DAV Server"},
                {"SelectProvider", "Select Provider"},
                {"AccountConfiguration", "Account Configuration"},
                {"AdvancedConfiguration", "Advanced Configuration"},
                {"CalDavBaseUrl", "CalDAV Base URL"},
                {"CardDavBaseUrl", "CardDAV Base URL"},

                {"ProductName", "Product Name"},
                {"ProductKey", "Product Key"},
                {"Name", "Name"},
                {"EmailAddress", "Email Address"},
                {"Subject", "Subject"},
                {"Message", "Message"},

                //Dropdowns
                {"Language", "Language"},
                {"AutoSyncTime", "Sync Interval"},

                //Column
                {"OtherDavServer", "DAV Server (Other)"},
                {"DavFolderUrl", "DAV Folder URL"},
                {"OutlookFolder", "Outlook Folder"},
                {"Action", "Action"},
                {"Exists", "Exists"},
                {"DavFolder", "DAV Folder"},
                {"Type", "Type"},
                {"Title", "Title"},
                {"Synced", "Synced"},
                {"Filename", "Filename"},
                {"LastModified", "Last Modified"},
                {"ItemID", "Item ID"},
                {"Remove", "Remove"},
                //Badges
                {"OneWaySyncDownloadFromServer", "One Way Sync: Download From Remote Server"},
                {"OneWaySyncUploadToServer", "One Way Sync: Upload To Remote Server"},
                {"TwoWaySync", "Two Way Sync"},
                {"Disable", "Disable"},
                {"NotSelected", "Not Selected"},
                {"Other", "Other"},
                {"Second", "Second"},
                {"Minute", "Minute"},
                {"Hour", "Hour"},

                {"Error", "Error"},
                {"Information", "Information"},
                {"Warning", "Warning"},

                //Notification
                {"CalendarAdded", "Calendar added"},
                {"CalendarUpdated", "Calendar updated"},
                {"TaskAdded", "Task added"},
                {"TaskUpdated", "Task updated"},
                {"ContactAdded", "Contact added"},
                {"ContactUpdated", "Contact updated"},
                {"ConnectionSuccessful", "Connection is successful"},

                {"Skipped", "Skipped"},
                {"AlreadyExists", "Already exists"},
                {"Added", "Added"},
                {"ConfirmDeleteMessage", "Are you sure you want to delete?"},

                {"Confirmation", "Confirmation"},
                {"SettingsUpdated", "Settings updated"},
                {"FileImported", "File Imported"},
                {"BackupSuccess", "Backup was completed successfully"},
                {"RestoreSuccess", "Restore was completed successfully"},
                #endregion Labels

                #region ValidationMessages
                //RequiredFields
                {"BlankOutlookFolderError", "Outlook folder cannot be blank"},
                {"BlankDavFolderUrlError", "DAV folder URL cannot be blank"},
                {"BlankUsernameError", "Username cannot be blank"},
                {"BlankPasswordError", "Password cannot be blank"},
                {"InvalidHostname", "Invalid hostname"},
                {"InvalidPort", "Invalid port"},
                {"PleaseSelectFolder", "Please select folder"},
                {"BlankCalDavCardDavError", "CalDAV base URL or CardDAV base URL cannot be blank"},
                {"InvalidName", "Invalid Name"},
                {"InvalidEmailAddress", "Invalid Email Address"},
                {"InvalidSubject", "Invalid Subject"},
                {"InvalidMessage", "Invalid Message"},

                {"RestartApplicationMessage", "You must restart the application"},
                {"BlankDavServerError", "DAV Server cannot be blank"},
                {"BlankOtherDavServerError", "DAV Server (Other) cannot be blank"},

                {"RecordAlreadyExistsError", "Record already exists"},
                {"ConnectionFailed", "Connection failed"},

                //confirmation
                {"BasicConfigTryAdvanced", "Connection failed. Do you want to try the advanced configuration?"},

                {"DoYouWantToCopyErrorMessage", "Do you want to copy the error message?"},
                {"Yes", "Yes"},
                {"No", "No"},

                {"TryMoreBasicOptions", "Try more \n basic options..."},
                {"TryMoreAdvancedOptions", "Try more \n advanced options..."},

                //Messages
                {"ErrorOccured", "An error has occurred."},
                {"SendExceptionDetail", "Do you want to send the exception detail?"},
                {"InvalidLicenseKey", "Invalid license key"},
                {"LicenseKeyActivated", "Your license key has been activated successfully"},
                {"TrialLicenseActivated", "Trial license has been activated successfully"},
                {"LicenseExpired", "License expired"},
                {"TrialExpired", "Trial Period Expired"},
                {"LicenseExpiresMessage", "Your license will expire in {0} year(s), {1} month(s) and {2} day(s)"},
                {"LicenseFileNotFound", "License file is not found"},
                {"AlreadyHaveCamAccount", "If you have already a CAM account, please click"},
                {"UserInfoNotExists", "Your user information does not exist"},
                {"AlreadyHaveTrialLicense", "You already have a trial license. Registered email address: {0}"},
                {"WaitForActiveSyncToEnd", "Please wait for active synchronization operation to end"},

                {"StandartDavServerDescription", "Please replace \"server.example.com\" with your server name"},
                {"EgroupwareDavServerDescription", "Please replace \"xxx\" with your sub URL"},
                {"MyRoundcubeDavServerDescription", "Please replace \"demo@myroundcube.com\" with your email address"},
                {"SarenetDavServerDescription", "Please fill only the username and password. Caldav and Carddav URLs will be filled automatically"},

                {"CouldNotRetrieveDirectories", "Could not retrieve remote directories"},

                {"NewVersionAvaliableMessage", "There is a new version available. Do you want to download? \n\nVersion Details: {0}\n\nNOTE: Please remove current version and install the new version"},
                {"DisableUpdateCheckMessage", "Do you want to disable \"update check\" at startup?"},
                {"NoInternetConnectionMessage", "No internet connection"},
                {"UpToDateMessage", "GalleTo is up to date"},
                {"V5UpgradeMessage", "GalleTo license verification system has been changed. Please contact us if you have active license. (support@product.example)"},

                {"FirstNameRequired", "First name is required"},
                {"LastNameRequired", "Last name is required"},
                {"CompanyNameRequired", "Company name is required"},
                {"PasswordRequired", "Password is required"},

                {"AnotherInstanceRunning", "Another instance of GalleTo is running"},
                {"LicenseKey", "License key"},
                {"ClientCode", "Client code"},
                {"SupportEmail", "Support email"},
                {"WebSite", "Website"},
                {"LicenseSite", "License Website"},
                {"LicenseExpirationDate", "License expiration date"},
                {"GalletoIsRunningMessage", "GalleTo is running..."},
                {"CheckingOutlook", "Checking MS Outlook..."},
                {"CheckingAutoStart", "Checking for auto start..."},
                {"ConnectingToOutlook", "Connecting to Outlook profile..."},
                {"CheckingDataFile", "Checking data file..."},
                {"ConnectingToDB", "Connecting to database..."},
                {"CheckingDefaultConfig", "Checking default config..."},
                {"LoadingTimezones", "Loading timezones..."},
                {"CheckingLogPath", "Checking log path..."},
                {"CheckingLicense", "Checking License..."},
                {"CouldNotConnectToDB", "Could not connect to database!"},
                {"CouldNotConnectToOutlook", "Could not connect to Outlook profile! Please check the options below:\r\n\r\n1- Outlook may not be configured yet after first installation.\r\n2- Default data file of MS Outlook must be a PST file. OST data file is not supported.\r\n3- Default data file may be corrupted. Create a new data file and make it default.\r\n4- Reinstallation of MS Outlook may be needed."},
                {"OutlookNotFound", "MS Outlook not found. Please install MS Outlook!"},
                {"RunAsAdmin", "Please run GalleTo as administrator! Otherwise it does not run at windows startup"},
                {"ContinueTrying", "Continue trying"},

                {"DecodeQuotedPrintables", "Decode special characters in contacts"},

                {"SyncingToOutlook", "Syncing To Outlook"},
                {"SyncingToDavServer", "Syncing To DAV Server"},

	            {"Address", "Address"},
	            {"General", "General"},
                {"Proxy", "Proxy"},
                {"OutlookWins", "Outlook wins"},
                {"ServerWins", "Server wins"},

                {"AutostartCheck", "Autostart check"},
                {"BuyNow", "Buy now"},
                {"City", "City"},
                {"Click", "Click"},
                {"ClickToLearnMore", "Click to learn more"},
                {"CompanyName", "Company name"},
                {"ConflictResolution", "Conflict resolution"},
                {"ConnectionFailedAtSearch", "No calendars, task lists or address books were found at this URL"},
                {"Connections", "Connections"},
                {"Connectivity", "Connectivity"},
                {"ConnectivityCheckUrl", "Connectivity check URL"},
                {"Corporate", "Corporate"},
                {"CouldNotConnectToOutlookProfile", "Could not connect to the Outlook profile"},
                {"Country", "Country"},
                {"DatabaseCheck", "Database check"},
                {"Date", "Date"},
                {"Days", "Days"},
                {"DaysToSyncInFuture", "Days to sync in future"},
                {"DaysToSyncInPast", "Days to sync in past"},
                {"DisableCertValidation", "Disable certificate validation"},
                {"Disabled", "Disabled"},
                {"DisplayName", "Display name"},
                {"Duration", "Duration"},
                {"EditConnection", "Edit connection"},
                {"EnableAbnormalityCheck", "Enable abnormality check"},
                {"EnableReminderForPastEvents", "Enable reminders for past events"},
                {"EnableSSL3", "Enable SSL 3.0"},
                {"EnableSyncHistory", "Enable sync history"},
                {"EnableTLS10", "Enable TLS 1.0"},
                {"EnableTLS11", "Enable TLS 1.1"},
                {"EnableTLS12", "Enable TLS 1.2"},
                {"EnableUpdateCheck", "Check for updates at startup"},
                {"ExpirationDate", "Expiration date"},
                {"Export", "Export"},
                {"Filter", "Filter"},
                {"FirstName", "First name"},
                {"FolderType", "Folder type"},
                {"History", "History"},
                {"Individual", "Individual"},
                {"InternetCheck", "Internet check"},
                {"InvalidUrlMessage", "Please enter a valid URL"},
                {"LastName", "Last name"},
                {"LicenseCheck", "License check"},
                {"LicenseNotFound", "License not found"},
                {"LicenseReachedMaximumEndpoints", "This license has reached its maximum number of computers. Do you want to read how to change a computer?"},
                {"MapiProfile", "MAPI profile"},
                {"Minutes", "Minutes"},
                {"NewConnection", "New connection"},
                {"NewConnectionUrlMessage", "Enter the URL of a calendar, task list or address book, or the server's address to find them all"},
                {"NotRecommended", "Not recommended"},
                {"OutlookCheck", "Outlook check"},
                {"OutlookProfileCheck", "Outlook profile check"},
                {"Pass", "Pass"},
                {"Phone", "Phone"},
                {"PleaseFillRequiredFields", "Please fill the required fields"},
                {"PleaseSelectConnection", "Please select a connection"},
                {"PostalCode", "Postal code"},
                {"ProxyAddress", "Proxy address"},
                {"ProxyEnabled", "Use a custom proxy"},
                {"ProxyPassword", "Proxy password"},
                {"ProxyPort", "Proxy port"},
                {"ProxyUsername", "Proxy username"},
                {"Recheck", "Recheck"},
                {"Register", "Register"},
                {"RegisterKey", "Register a license key"},
                {"ResetConfiguration", "Reset configuration"},
                {"SaveConfiguration", "Remember me"},
                {"Search", "Search"},
                {"StartDate", "Start date"},
                {"State", "State"},
                {"Summary", "Summary"},
                {"SyncHistory", "Sync history"},
                {"SyncHistoryCleanInterval", "Keep sync history for"},
                {"SyncInterval", "Sync interval"},
                {"SyncNow", "Sync now"},
                {"SystemProxyEnabled", "Use the system proxy"},
                {"ThirtyDaysFree", "30 days free trial"},
                {"Url", "URL"},
                {"WrongBitnessInstall", "The installed GalleTo does not match the bitness of MS Outlook. Please install the matching version"}

                #endregion ValidationMessages
            };
        }

        /// <summary>
        /// Loads a non-English translation from an XML file whose root element is
        /// LanguageTranslate. Each child element becomes one entry: the element name is the key and
        /// its inner text is the value. For example, a child &lt;Save&gt;Speichern&lt;/Save&gt;
        /// maps Save to Speichern.
        /// </summary>
        private static Dictionary<string, string> GetKeywords(Galleto.Enums.EnumLanguage applicationLanguage)
        {
            string lngFile = Path.Combine(languageFilePath, applicationLanguage.ToString() + ".xml");
            // When the file does not exist, the English table is returned, so a missing
            // translation shows English text rather than raw keys.
            if (File.Exists(lngFile))
            {
                var dict = new Dictionary<string, string>();
                XmlDocument xml = new XmlDocument();
                // With no resolver, any external DTD or entity the file refers to is not fetched,
                // so loading reads only the file itself.
                xml.XmlResolver = null;
                // Load throws XmlException for malformed XML. Nothing here catches it, so it
                // reaches the caller of GetText through the Keywords getter.
                xml.Load(lngFile);

                // Evaluated on the document, this path finds the document element only when it is
                // named LanguageTranslate. Otherwise root is null and the loop below throws
                // NullReferenceException.
                var root = xml.SelectSingleNode("LanguageTranslate");
                // Every child node is added, including comment nodes, whose Name is "#comment".
                // XmlDocument drops insignificant whitespace by default, so indentation in the
                // file adds no entries.
                foreach (XmlNode node in root.ChildNodes)
                {
                    // Add throws ArgumentException if two elements share a name, so each key may
                    // appear only once per file.
                    dict.Add(node.Name, node.InnerText);
                }

                // The returned dictionary becomes the cache, so the texts read here stay fixed
                // until ClearLoadedLanguage is called.
                return dict;
            }

            return GetEnglishKeywords();
        }
        #endregion Private Methods
    }

    /// <summary>
    /// Pairs a language enum member name with the text to display for it, as produced by
    /// GetLanguageList.
    /// </summary>
    public class LanguageEntity
    {
        /// <summary>
        /// The enum member name. It is the form GetApplicationLanguage can parse from the setting
        /// and the base name of the XML file.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Text from the member's DescriptionAttribute, or the member name when that attribute is
        /// missing or empty.
        /// </summary>
        public string Description { get; set; }
    }
}
