using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Galleto.Helpers
{
    /// <summary>
    /// Starts the program with the user's session: a shortcut in the Startup folder or a Run registry entry
    /// </summary>
    public static class OSHelper
    {
        private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        private static string ShortcutPath(string name)
        {
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup), name + ".url");
        }

        public static bool CheckStartupShortcut(string name)
        {
            return File.Exists(ShortcutPath(name));
        }

        /// <summary>
        /// Writes an internet shortcut to the executable into the Startup folder
        /// </summary>
        public static void SetStartupShortcut(string name, string exePath)
        {
            if (string.IsNullOrEmpty(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup)))
            {
                // no Startup folder on this system (Mono): the caller falls back to the Run registry entry
                throw new System.UnauthorizedAccessException("There is no startup folder");
            }

            var path = ShortcutPath(name);
            File.WriteAllText(path, "[InternetShortcut]\r\nURL=file:///" + exePath.Replace('\\', '/') + "\r\n");
        }

        public static bool CheckStartupRegistry(string name, RegistryHive hive)
        {
            using (var key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(RunKey))
            {
                return key != null && key.GetValue(name) != null;
            }
        }

        public static void SetStartupRegistry(string name, RegistryHive hive)
        {
            using (var key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).CreateSubKey(RunKey))
            {
                key.SetValue(name, "\"" + Application.ExecutablePath + "\"");
            }
        }

        public static void DeleteStartupRegistry(string name, RegistryHive hive)
        {
            using (var key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(RunKey, true))
            {
                key?.DeleteValue(name, false);
            }
        }
    }
}
