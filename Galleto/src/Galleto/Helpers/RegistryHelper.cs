/*
 * Opens Windows registry keys and reads their values through an explicit 32-bit or 64-bit registry
 * view, so a path resolves in the chosen view rather than the one the process would use by
 * default. The key-returning methods hand an open key to the caller, who can pass it to
 * SetRegistryValue to write a string and close the key.
 */
using Microsoft.Win32;

namespace Galleto.Helpers
{
    public static class RegistryHelper
    {
        /// <summary>
        /// Returns null when the subkey is missing; otherwise the caller owns the open key.
        /// </summary>
        public static RegistryKey Get32BitRegistryKey(RegistryHive registryHive, string key, bool writable)
        {
            RegistryKey registryKey = null;
            RegistryKey baseKey = RegistryKey.OpenBaseKey(registryHive, RegistryView.Registry32);
            if(baseKey != null)
            {
                registryKey = baseKey.OpenSubKey(key, writable);
            }
            return registryKey;
        }

        /// <summary>
        /// Disposes both keys before returning; yields null if the subkey or the named value is
        /// absent.
        /// </summary>
        public static object Get32BitRegistryKeyValue(RegistryHive registryHive, string key, string name)
        {
            RegistryKey registryKey = null;
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(registryHive, RegistryView.Registry32))
            if (baseKey != null)
            {
                using (registryKey = baseKey.OpenSubKey(key))
                if(registryKey != null)
                {
                    return registryKey.GetValue(name);
                }
            }
            return null;
        }

        /// <summary>
        /// Same as the 32-bit version, but uses the 64-bit view.
        /// </summary>
        public static RegistryKey Get64BitRegistryKey(RegistryHive registryHive, string key, bool writable)
        {
            RegistryKey registryKey = null;
            RegistryKey baseKey = RegistryKey.OpenBaseKey(registryHive, RegistryView.Registry64);
            if (baseKey != null)
            {
                registryKey = baseKey.OpenSubKey(key, writable);
            }
            return registryKey;
        }

        public static object Get64BitRegistryKeyValue(RegistryHive registryHive, string key, string name)
        {
            RegistryKey registryKey = null;
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(registryHive, RegistryView.Registry64))
            if (baseKey != null)
            {
                using (registryKey = baseKey.OpenSubKey(key))
                if (registryKey != null)
                {
                    return registryKey.GetValue(name);
                }
            }
            return null;
        }

        /// <summary>
        /// The key must have been opened writable, and it is closed here, so the caller cannot
        /// reuse it afterwards.
        /// </summary>
        public static void SetRegistryValue(RegistryKey key, string name, string value)
        {
            key.SetValue(name, value);
            key.Close();
        }
    }
}
