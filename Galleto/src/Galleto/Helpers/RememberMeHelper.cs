/*
 * Saves, loads and removes sign-in settings as small text files in one folder, each line encrypted
 * on its own with the shared Crypto key. Each DAV server gets a file named after its escaped
 * server name, holding the user, the password and a caret-joined pair of CalDAV and CardDAV URLs.
 * One fixed file holds the auto-discovery settings. Loaders return null when the file is absent,
 * and writers overwrite any earlier file.
 */
using Galleto.Forms;
using System;
using System.IO;

namespace Galleto.Helpers
{
    public static class RememberMeHelper
    {
        /// <summary>
        /// Folder for remember me files
        /// </summary>
        public static readonly string RememberMePath = Path.Combine(GlobalVariable.ApplicationDataPath, "remember");

        /// <summary>
        /// File name for remember me
        /// </summary>
        public static readonly string RememberAutoDiscoveryFileName = "GalleTo_BasicConfig";

        /// <summary>
        /// Get dav server remember me file
        /// </summary>
        public static RememberMe GetDavServerRememberMeFile(string davServerName)
        {
            // Stays null unless the file exists, so callers get null for a server that was never
            // remembered.
            RememberMe rememberMe = null;

            // The server name is escaped so it can be used as a file name, for example "My Server"
            // becomes "My%20Server.me". Create and delete build the same path, so all three
            // methods find the same file.
            var rememberFile = Path.Combine(RememberMePath, Uri.EscapeDataString(davServerName) + ".me");
            if (File.Exists(rememberFile))
            {
                var rememberFileLines = File.ReadAllText(rememberFile).Split('\n');
                if (rememberFileLines.Length > 0)
                {
                    rememberMe = new RememberMe();

                    rememberMe.Username = Crypto.Decrypt(rememberFileLines[0].ToString(), GlobalVariable.CryptoPaswd);
                    rememberMe.Password = Crypto.Decrypt(rememberFileLines[1].ToString(), GlobalVariable.CryptoPaswd);

                    // The third line holds "caldav^carddav" as written by
                    // CreateRememberDavServerFile, and splitting on the caret recovers the two
                    // URLs.
                    var splittedByCaret = Crypto.Decrypt(rememberFileLines[2].ToString(), GlobalVariable.CryptoPaswd).Split('^');
                    // An empty half leaves that URL null, so "x^" sets CaldavUrl to "x" and leaves
                    // CardDavUrl unset.
                    if (splittedByCaret != null && splittedByCaret.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(splittedByCaret[0]))
                            rememberMe.CaldavUrl = splittedByCaret[0];
                        if (!string.IsNullOrEmpty(splittedByCaret[1]))
                            rememberMe.CardDavUrl = splittedByCaret[1];
                    }
                }
            }
            return rememberMe;
        }

        /// <summary>
        /// Create a remember me file
        /// </summary>
        public static void CreateRememberDavServerFile(string davServerName, string username, string password, string caldaUrl, string carddavUrl)
        {
            // WriteAllText does not create folders, so the folder is made first; this does nothing
            // if it already exists.
            Directory.CreateDirectory(RememberMePath);
            var rememberFile = Path.Combine(RememberMePath, Uri.EscapeDataString(davServerName) + ".me");
            // One encrypted value per line in the fixed order user, password, URL pair, which is
            // the order GetDavServerRememberMeFile reads by position.
            File.WriteAllText(rememberFile,
                Crypto.Encrypt(username, GlobalVariable.CryptoPaswd) + "\n" +
                Crypto.Encrypt(password, GlobalVariable.CryptoPaswd) + "\n" +
                Crypto.Encrypt(caldaUrl + "^" + carddavUrl, GlobalVariable.CryptoPaswd)
            );


        }

        /// <summary>
        /// Create a remember me file for a connection with one URL
        /// </summary>
        public static void CreateRememberDavServerFile(string davServerName, string url, string username, string password)
        {
            CreateRememberDavServerFile(davServerName, username, password, url, null);
        }

        /// <summary>
        /// Delete the remember me file
        /// </summary>
        public static void DeleteRememberDavServerFile(string davServerName)
        {
            var rememberFile = Path.Combine(RememberMePath, Uri.EscapeDataString(davServerName) + ".me");
            // A missing file is not an error, and the call then does nothing.
            if (File.Exists(rememberFile))
            {
                File.Delete(rememberFile);
            }
        }

        /// <summary>
        /// Get autodiscovery remember me file
        /// </summary>
        public static RememberMe GetAutoDiscoveryRememberMeFile()
        {
            RememberMe rememberMe = null;

            // The name is fixed, unlike server files, so only one set of auto-discovery settings
            // is kept at a time.
            var rememberFile = Path.Combine(RememberMePath, RememberAutoDiscoveryFileName + ".me");
            if (File.Exists(rememberFile))
            {
                var rememberFileLines = File.ReadAllText(rememberFile).Split('\n');
                if (rememberFileLines.Length > 0)
                {
                    rememberMe = new RememberMe();

                    // Any value other than "true" reads back as false, including the empty string
                    // the writer stores for false.
                    rememberMe.SslUsed = Crypto.Decrypt(rememberFileLines[0].ToString(), GlobalVariable.CryptoPaswd) == "true" ? true : false;
                    rememberMe.Hostname = Crypto.Decrypt(rememberFileLines[1].ToString(), GlobalVariable.CryptoPaswd);
                    rememberMe.Port = Crypto.Decrypt(rememberFileLines[2].ToString(), GlobalVariable.CryptoPaswd);
                    rememberMe.Username = Crypto.Decrypt(rememberFileLines[3].ToString(), GlobalVariable.CryptoPaswd);
                    rememberMe.Password = Crypto.Decrypt(rememberFileLines[4].ToString(), GlobalVariable.CryptoPaswd);
                }
            }
            return rememberMe;
        }

        /// <summary>
        /// Create a autodiscovery remember me file
        /// </summary>
        public static void CreateRememberAutoDiscoveryFile(bool sslUsed, string hostname, string port, string username, string password)
        {
            Directory.CreateDirectory(RememberMePath);
            var rememberFile = Path.Combine(RememberMePath, RememberAutoDiscoveryFileName + ".me");
            // The line order SSL, host, port, user, password must match the positional reads in
            // GetAutoDiscoveryRememberMeFile, and the port is kept as text.
            File.WriteAllText(rememberFile,
                Crypto.Encrypt(sslUsed ? "true" : "", GlobalVariable.CryptoPaswd) + "\n" +
                Crypto.Encrypt(hostname, GlobalVariable.CryptoPaswd) + "\n" +
                Crypto.Encrypt(port, GlobalVariable.CryptoPaswd) + "\n" +
                Crypto.Encrypt(username, GlobalVariable.CryptoPaswd) + "\n" +
                Crypto.Encrypt(password, GlobalVariable.CryptoPaswd)
            );
        }

        /// <summary>
        /// Delete the autodiscovery remember me file
        /// </summary>
        public static void DeleteRememberAutoDiscoveryFile()
        {
            var rememberFile = Path.Combine(RememberMePath, RememberAutoDiscoveryFileName + ".me");
            if (File.Exists(rememberFile))
            {
                File.Delete(rememberFile);
            }
        }
    }

    /// <summary>
    /// Shared result for both file kinds. DAV server files fill Username, Password and the two
    /// URLs, while the auto-discovery file fills SslUsed, Hostname, Port, Username and Password;
    /// the others keep their defaults.
    /// </summary>
    public class RememberMe
    {
        public bool SslUsed { get; set; }

        public string Hostname { get; set; }

        public string Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
        public string CaldavUrl { get; set; }
        public string CardDavUrl { get; set; }

        /// <summary>
        /// The one URL of a connection, kept in the CalDAV place of the file
        /// </summary>
        public string Url { get { return CaldavUrl; } }
    }

}
