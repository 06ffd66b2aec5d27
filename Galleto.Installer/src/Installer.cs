/*
 * Checks, during installation, that the mail client this package depends on is present and has the
 * same bitness as the package, and aborts the install otherwise. Install fills the context from
 * environment variables when none is given, runs the base install, then checks only when
 * verifyMSOutlookSettings is "1". The check reads the current versioned ProgID from the classes
 * root, maps it to a version-specific key under the local machine hive, and reads that key's
 * Bitness value. The result is compared with the "cpu" parameter, and any failure along the way is
 * shown in a message box and rethrown as one InstallException.
 */
namespace Installer
{
    using System;
    using System.Collections;
    using System.Configuration.Install;
    using System.ComponentModel;
    using Microsoft.Win32;
    using System.Windows.Forms;

    /// <summary>
    /// RunInstaller(true) marks this class as the one installation tools should instantiate and
    /// run.
    /// </summary>
    [
    RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Key under the classes root whose default value names the current versioned ProgID,
        /// matched against the six values below.
        /// </summary>
        private const string OUTLOOK_VER_REGISTRY_KEY = "Outlook.Application\\CurVer";
        private const string OUTLOOK_BITNESS_REGISTRY_VALUE_NAME = "Bitness";

        /// <summary>
        /// Each version ProgID pairs with exactly one bitness key path below in
        /// GetOutlookBitnessRegistryKey.
        /// </summary>
        private const string OUTLOOK_VER_2002 = "Outlook.Application.10";
        private const string OUTLOOK_VER_2003 = "Outlook.Application.11";
        private const string OUTLOOK_VER_2007 = "Outlook.Application.12";
        private const string OUTLOOK_VER_2010 = "Outlook.Application.14";
        private const string OUTLOOK_VER_2013 = "Outlook.Application.15";
        private const string OUTLOOK_VER_2016 = "Outlook.Application.16";

        /// <summary>
        /// Paths under the local machine hive that may hold the Bitness value; they are searched in
        /// the 32-bit registry view first, then the 64-bit view.
        /// </summary>
        private const string OUTLOOK_2002_BITNESS_REGISTRY_KEY = "SOFTWARE\\Microsoft\\Office\\10.0\\Outlook";
        private const string OUTLOOK_2003_BITNESS_REGISTRY_KEY = "SOFTWARE\\Microsoft\\Office\\11.0\\Outlook";
        private const string OUTLOOK_2007_BITNESS_REGISTRY_KEY = "SOFTWARE\\Microsoft\\Office\\12.0\\Outlook";
        private const string OUTLOOK_2010_BITNESS_REGISTRY_KEY = "SOFTWARE\\Microsoft\\Office\\14.0\\Outlook";
        private const string OUTLOOK_2013_BITNESS_REGISTRY_KEY = "SOFTWARE\\Microsoft\\Office\\15.0\\Outlook";
        private const string OUTLOOK_2016_BITNESS_REGISTRY_KEY = "SOFTWARE\\Microsoft\\Office\\16.0\\Outlook";

        private IContainer components;

        public Installer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty means not yet read; MsiBitness fills it lazily from the context.
        /// </summary>
        private string msiBitness = string.Empty;

        private string MsiBitness
        {
            get
            {
                // The parameter is read on first access only, so later gets return the cached
                // value even if the context parameters change.
                if (string.IsNullOrEmpty(msiBitness))
                {
                    msiBitness = Context.Parameters["cpu"].ToString();
                }
                return msiBitness;
            }

            set
            {
                this.msiBitness = value;
            }
        }

        public override void Install(IDictionary savedState)
        {
            // Mono's installutil gives the installer no context and takes no /name=value switches:
            // the parameters then come from the environment variables of the same names
            if (Context == null)
            {
                Context = new InstallContext();
                // When a variable is unset its parameter is null, and because null never equals
                // "1" the verification below is skipped.
                Context.Parameters["verifyMSOutlookSettings"] = Environment.GetEnvironmentVariable("verifyMSOutlookSettings");
                Context.Parameters["cpu"] = Environment.GetEnvironmentVariable("cpu");
            }

            // The base install runs before the check, so the check's outcome decides only whether
            // the exception from the catch below fails the install.
            base.Install(savedState);

            try
            {
                if (Context.Parameters["verifyMSOutlookSettings"] == "1")
                {
                    // For example, a default value of "Outlook.Application.16" selects the path
                    // ending in 16.0\Outlook.
                    RegistryKey outlookKey = Registry.ClassesRoot.OpenSubKey(OUTLOOK_VER_REGISTRY_KEY);
                    if (outlookKey != null)
                    {
                        string outlookVersion;
                        try
                        {
                            // The key is closed in finally so it is released whether or not
                            // reading or converting the default value throws.
                            outlookVersion = outlookKey.GetValue(null).ToString();
                        }
                        finally
                        {
                            outlookKey.Close();
                        }
                        string outlookBitness = GetOutlookBitness(outlookVersion);

                        // Null means either an unrecognised ProgID or no matching key in either
                        // registry view.
                        if (outlookBitness == null)
                        {
                            string message = string.Format("Could not detect whether MS Outlook is 32bit or 64bit! {0}{0}if MS Outlook has not been activated yet, please activate! if MS Outlook is activated, please uncheck 'Verify MS Outlook settings' checkbox on previous step!{0}{0}Important: Be sure you are installing right version of GalleTo. MS Outlook and GalleTo must have the same bitness!!!",
                                           Environment.NewLine);

                            throw new InstallException(message);
                        }

                        // For example, Bitness "x64" with cpu "x86" reaches the 64-bit message
                        // below.
                        if (outlookBitness != MsiBitness)
                        {
                            if (outlookBitness == "x64")
                            {
                                throw new InstallException("Please install 64-bit version. MS Outlook that installed on your computer is 64-bit.");
                            }
                            else if (outlookBitness == "x86")
                            {
                                throw new InstallException("Please install 32-bit version. MS Outlook that installed on your computer is 32-bit.");
                            }
                        }
                    }
                    else
                    {
                        throw new InstallException("MS Outlook is required.");
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches every exception, including the InstallExceptions thrown above, and
                // shows the inner exception's message too when there is one.
                string message = ex.Message;

                if (ex.InnerException != null)
                {
                    message = string.Format("{0}{1}{2}Detail: {3}", message, Environment.NewLine, Environment.NewLine, ex.InnerException.Message);
                }

                MessageBox.Show(Form.ActiveForm, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                // The shown exception is replaced, so callers only ever see this generic message.
                throw new InstallException("Installation aborted!");
            }
        }

        /// <summary>
        /// Maps a version ProgID to its bitness key and opens it read-only, returning null for an
        /// unknown ProgID or when the key exists in neither view; the caller owns and must close
        /// the returned key.
        /// </summary>
        private RegistryKey GetOutlookBitnessRegistryKey(string outlookVersion)
        {
            string outlookRegKeyString = null;

            #region Get outlook version registry key

            switch (outlookVersion)
            {
                //http://support.microsoft.com/kb/297019
                case OUTLOOK_VER_2002:
                    outlookRegKeyString = OUTLOOK_2002_BITNESS_REGISTRY_KEY;
                    break;
                case OUTLOOK_VER_2003:
                    outlookRegKeyString = OUTLOOK_2003_BITNESS_REGISTRY_KEY;
                    break;
                case OUTLOOK_VER_2007:
                    outlookRegKeyString = OUTLOOK_2007_BITNESS_REGISTRY_KEY;
                    break;
                case OUTLOOK_VER_2010:
                    outlookRegKeyString = OUTLOOK_2010_BITNESS_REGISTRY_KEY;
                    break;
                case OUTLOOK_VER_2013:
                    outlookRegKeyString = OUTLOOK_2013_BITNESS_REGISTRY_KEY;
                    break;
                case OUTLOOK_VER_2016:
                    outlookRegKeyString = OUTLOOK_2016_BITNESS_REGISTRY_KEY;
                    break;
            }

            #endregion

            // An unknown ProgID makes GetOutlookBitness return null, which Install reports as
            // undetectable bitness.
            if (outlookRegKeyString == null)
            {
                return null;
            }

            // The 32-bit view reads where 32-bit programs write on 64-bit Windows, so a 32-bit
            // client's key is found here.
            RegistryKey outlookRootRegKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            RegistryKey outlookRegKey = null;

            if (outlookRootRegKey != null)
            {
                outlookRegKey = outlookRootRegKey.OpenSubKey(outlookRegKeyString);
                // Closing the base key does not close the subkey opened from it, which stays open
                // for the caller.
                outlookRootRegKey.Close();
            }

            //if it is not 32bit, try 64bit
            if (outlookRegKey == null)
            {
                outlookRootRegKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

                if (outlookRootRegKey != null)
                {
                    outlookRegKey = outlookRootRegKey.OpenSubKey(outlookRegKeyString);
                    outlookRootRegKey.Close();
                }
            }

            return outlookRegKey;
        }

        /// <summary>
        /// Returns the lowercased Bitness value, "x86" when the key exists without that value, or
        /// null when no key is found.
        /// </summary>
        private string GetOutlookBitness(string outlookVersion)
        {
            RegistryKey outlookRegKey = GetOutlookBitnessRegistryKey(outlookVersion);

            if (outlookRegKey != null)
            {
                object outlookBitness = outlookRegKey.GetValue(OUTLOOK_BITNESS_REGISTRY_VALUE_NAME);
                outlookRegKey.Close();

                //this registry values has been added by Microsoft for Office 2007 Service Pack 2
                //http://archive.msdn.microsoft.com/office2007spks
                if (outlookBitness != null)
                {
                    // Lowercasing lets a stored "X64" still match the "x64" and "x86" comparisons
                    // in Install.
                    return outlookBitness.ToString().ToLower();
                }
                //Every versions of Office less than Office 2007 Service Pack 2 are 32bit.
                //An older version of MS Outlook can not be installed on 64bit Operating System.
                else
                {
                    // A present key with no Bitness value is treated as 32-bit.
                    return "x86";
                }
            }

            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The container created here is disposed in Dispose when disposing is true.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
