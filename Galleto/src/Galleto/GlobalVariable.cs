/*
 * Holds application-wide static values: product identity, paths, URLs, defaults, and a few mutable
 * flags shared across the program. Static readonly initializers run in textual order, so
 * ApplicationDataPath must stay above ConString, ConfigurationFile, LogPath and TmpPath, which all
 * build on it. The two environment-variable overrides are read only once, when the type is first
 * initialized.
 */
using System;
using Redemption;
using System.IO;

namespace Galleto
{
    public class GlobalVariable
    {
        #region Product & Programme Architecture

        public static readonly string ProductName = "Pelrevo GalleTo";

        public static readonly string ShortProductName = "GalleTo";

        public static readonly int ProductVersion = 5;

        public static readonly int ProductRevision = 3;

        /// <summary>
        /// With version 5 and revision 3, this gives "V5.3", the value shown in the About form's
        /// product row.
        /// </summary>
        public static readonly string ProductVersionRevision = String.Format("V{0}.{1}",ProductVersion,ProductRevision);

        /// <summary>
        /// This uses only the major version, so the "/5" part does not change when the revision
        /// changes.
        /// </summary>
        public static readonly string UserAgent = ProductName + "/" + ProductVersion + " Thunderbird";

        /// <summary>
        /// This is a per-user roaming folder named after ProductName. ProgramDataPath below is a
        /// machine-wide folder with fixed segments and does not follow ProductName.
        /// </summary>
        public static readonly string ApplicationDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductName);

        public static readonly string ProgramDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Pelrevo", "GalleTo");

        /// <summary>
        /// This is an SQLite connection string for data.sqlite in the per-user folder.
        /// </summary>
        public static readonly string ConString = @"Data Source=" + Path.Combine(ApplicationDataPath, @"data.sqlite") + "; Version=3;";

        public static readonly string ProductWebSite = @"http://www.davsync.example";

        public static readonly string SupportEmailAddress = @"support@davsync.example";

        public static readonly string WebSiteDownloadPageUrl = @"http://www.davsync.example/download/";

        // GALLETO_UPDATE_URL points a run at another update folder (for example the stand-in in stubs/)
        public static readonly string UpdateFolderUrl = Environment.GetEnvironmentVariable("GALLETO_UPDATE_URL") ?? @"https://download.davsync.example/updates/";

        public static readonly string UpdateVersionFileName = @"release.xml";

        // GALLETO_CONNECTIVITY_URL points the internet check of a new settings row at another address
        public static readonly string ConnectivityCheckUrl = Environment.GetEnvironmentVariable("GALLETO_CONNECTIVITY_URL") ?? @"https://www.google.com";

        public static readonly string SSlInfo = @"http://www.davsync.example/ssl-tls/";

        public static readonly string ChangeEndpointDocument = @"http://www.davsync.example/change-endpoint/";

        /// <summary>
        /// This is kept as a string, not a number, so callers must parse it before using it.
        /// </summary>
        public static readonly string DefaultSyncTime = @"300000";

        public static readonly string DefaultCalendar = @"* Default Calendar Folder";

        public static readonly string DefaultTask = @"* Default Task Folder";

        public static readonly string DefaultContact = @"* Default Contact Folder";

        public static readonly string CryptoPaswd = @"CRYPTO_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// These three files are resolved against the executable's startup folder, unlike
        /// configuration and logs, which live in the per-user folder.
        /// </summary>
        public static readonly string TimeZoneFile = Path.Combine(System.Windows.Forms.Application.StartupPath, "timezone.txt");

        public static readonly string ProvidersFile = Path.Combine(System.Windows.Forms.Application.StartupPath, "davservers.xml");

        public static readonly string AutoWizardPathsFile = Path.Combine(System.Windows.Forms.Application.StartupPath, "autowizard.xml");

        public static readonly string ConfigurationFile = Path.Combine(ApplicationDataPath, "configuration.xml");

        public static readonly string LogPath = Path.Combine(ApplicationDataPath, "logs");

        public static readonly string TmpPath = Path.Combine(ApplicationDataPath, "tmp");

        /// <summary>
        /// These six paths are relative, with an "l" or "r" segment followed by a type segment;
        /// they do not include TmpPath, so callers must combine them with a base folder.
        /// </summary>
        public static readonly string TmpLocalCalendar = Path.Combine("l", "ics");

        public static readonly string TmpLocalContact = Path.Combine("l", "vcf");

        public static readonly string TmpLocalTask = Path.Combine("l", "task");

        public static readonly string TmpRemoteCalendar = Path.Combine("r", "ics");

        public static readonly string TmpRemoteContact = Path.Combine("r", "vcf");

        public static readonly string TmpRemoteTask = Path.Combine("r", "task");

        #endregion

        #region Globals
        /// <summary>
        /// These are plain mutable statics that start at false or zero. Any code can change them,
        /// and nothing here coordinates access between threads.
        /// </summary>
        public static bool IsSyncLogForm = false;

        public static int FolderType = 0;

        public static bool Lock = false;

        public static bool SyncStarted = false;

        public static int FolderID = 0;

        public static int ClientWidth = 0;
        
        public static int ClientHeight = 0;

        /// <summary>
        /// A single RDOSession is created during type initialization, the first time any
        /// GlobalVariable member is used, and every caller shares it.
        /// </summary>
        public static RDOSession LocalSession = new RDOSession();
        #endregion
    }
}
