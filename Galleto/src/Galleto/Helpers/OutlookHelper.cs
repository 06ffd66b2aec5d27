/*
 * Works out whether the installed Outlook is 32- or 64-bit from the registry. GetOutlookBitness
 * reads the versioned ProgID under HKEY_CLASSES_ROOT\Outlook.Application\CurVer.
 * GetOutlookBitnessRegistryKey maps that ProgID to the Office version's Outlook key under
 * HKEY_LOCAL_MACHINE, and the key's Bitness value is returned in lower case. The result is null
 * when the version has no mapping or the key exists in neither registry view.
 */
using Microsoft.Win32;
using System;
namespace Galleto.Helpers
{
    public static class OutlookHelper
    {
        /// <summary>
        /// Gets Outlook bitness registry key
        /// </summary>
        /// <param name="outlookVersion">Outlook version</param>
        /// <returns>Registry Key</returns>
        private static RegistryKey GetOutlookBitnessRegistryKey(string outlookVersion)
        {
            string registryValue = null;
            RegistryKey registryKey = null;
            RegistryKey currentRegistryKey = null;

            // Only the ProgIDs for versions 10, 11, 12, 14, 15 and 16 are mapped. For example,
            // "Outlook.Application.16" gives SOFTWARE\Microsoft\Office\16.0\Outlook, and any other
            // string leaves registryValue null.
            switch (outlookVersion)
            {
                case "Outlook.Application.10":
                    registryValue = @"SOFTWARE\Microsoft\Office\10.0\Outlook";
                    break;

                case "Outlook.Application.11":
                    registryValue = @"SOFTWARE\Microsoft\Office\11.0\Outlook";
                    break;

                case "Outlook.Application.12":
                    registryValue = @"SOFTWARE\Microsoft\Office\12.0\Outlook";
                    break;

                case "Outlook.Application.14":
                    registryValue = @"SOFTWARE\Microsoft\Office\14.0\Outlook";
                    break;

                case "Outlook.Application.15":
                    registryValue = @"SOFTWARE\Microsoft\Office\15.0\Outlook";
                    break;

                case "Outlook.Application.16":
                    registryValue = @"SOFTWARE\Microsoft\Office\16.0\Outlook";
                    break;
            }

            if (registryValue == null)
            {
                return null;
            }

            // The 32-bit registry view is tried first, and the 64-bit view only when the key is
            // absent there. Each base key is closed in finally, and the caller owns and closes the
            // returned subkey.
            registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            try { if (registryKey != null) currentRegistryKey = registryKey.OpenSubKey(registryValue); }
            finally { if (registryKey != null) registryKey.Close(); }

            if (currentRegistryKey == null)
            {
                registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                try { if (registryKey != null) currentRegistryKey = registryKey.OpenSubKey(registryValue); }
                finally { if (registryKey != null) registryKey.Close(); }
            }

            return currentRegistryKey;
        }

        /// <summary>
        /// Gets bitness value from Outlook registry
        /// </summary>
        /// <returns>Outlook bitness value (x86, x64)</returns>
        public static String GetOutlookBitness()
        {
            // The default (unnamed) value of CurVer holds the versioned ProgID, such as
            // "Outlook.Application.16", which is handed to the mapping above.
            var outlookCurVer = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\CurVer");
            string outlookVersion;
            try { outlookVersion = outlookCurVer.GetValue(null).ToString(); }
            finally { if (outlookCurVer != null) outlookCurVer.Close(); }

            var outlookRegistryKey = GetOutlookBitnessRegistryKey(outlookVersion);
            if (outlookRegistryKey != null)
            {
                object outlookBitness;
                try { outlookBitness = outlookRegistryKey.GetValue("Bitness"); }
                finally { outlookRegistryKey.Close(); }
                // A stored value such as "X64" comes back as "x64". A version key that has no
                // Bitness value counts as "x86".
                if (outlookBitness != null) return outlookBitness.ToString().ToLower();

                return "x86";
            }

            return null;
        }
    }
}
