/*
 * Finds the installed Outlook's bitness in the registry and registers or unregisters the matching
 * Redemption COM library with regsvr32. GetOutlookBitness reads the current Outlook ProgID from
 * HKEY_CLASSES_ROOT. GetOutlookBitnessRegistryKey turns that ProgID into an Office registry key,
 * and GetOutlookBitness reads the Bitness value there. RegisterRedemption takes a bitness string:
 * "x86" picks Redemption.dll and any other value picks Redemption64.dll.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace Galleto.Outlook.Client.Helpers
{
    public static class OutlookHelper
    {
        /// <summary>
        /// Maps a versioned ProgID to its Office key, for example "Outlook.Application.16" to
        /// SOFTWARE\Microsoft\Office\16.0\Outlook, and returns that key open, so the caller must
        /// dispose it. A ProgID outside the six cases returns null before the registry is opened.
        /// </summary>
        private static RegistryKey GetOutlookBitnessRegistryKey(string outlookVersion)
        {
            string outlookRegistryPath = null;
            RegistryKey localMachine = null;
            RegistryKey outlookKey = null;

            switch (outlookVersion)
            {
                case "Outlook.Application.10":
                    outlookRegistryPath = @"SOFTWARE\Microsoft\Office\10.0\Outlook";
                    break;
                case "Outlook.Application.11":
                    outlookRegistryPath = @"SOFTWARE\Microsoft\Office\11.0\Outlook";
                    break;
                case "Outlook.Application.12":
                    outlookRegistryPath = @"SOFTWARE\Microsoft\Office\12.0\Outlook";
                    break;
                case "Outlook.Application.14":
                    outlookRegistryPath = @"SOFTWARE\Microsoft\Office\14.0\Outlook";
                    break;
                case "Outlook.Application.15":
                    outlookRegistryPath = @"SOFTWARE\Microsoft\Office\15.0\Outlook";
                    break;
                case "Outlook.Application.16":
                    outlookRegistryPath = @"SOFTWARE\Microsoft\Office\16.0\Outlook";
                    break;
            }            

            if (outlookRegistryPath == null)
            {
                return null;
            }

            // The 32-bit view is tried first, and the 64-bit view is opened only when the 32-bit
            // view has no such key.
            localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            if(localMachine != null)
            {
                outlookKey = localMachine.OpenSubKey(outlookRegistryPath);
                localMachine.Dispose();
            }

            if(outlookKey == null)
            {
                localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                if (localMachine != null)
                {
                    outlookKey = localMachine.OpenSubKey(outlookRegistryPath);
                    localMachine.Dispose();
                }
            }

            return outlookKey;
        }
        public static string GetOutlookBitness()
        {
            var outlookCurVer = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\CurVer");
            // The default value of the CurVer key holds the versioned ProgID.
            var outlookKey = GetOutlookBitnessRegistryKey(outlookCurVer.GetValue(null).ToString());
            outlookCurVer.Dispose();

            if (outlookKey != null)
            {
                var outlookBitnessRegistryValue = outlookKey.GetValue("Bitness");
                outlookKey.Dispose();
                // A missing Bitness value is read as "x86". A present value is lowercased, so
                // "X64" becomes "x64".
                return (outlookBitnessRegistryValue == null) ? "x86" : outlookBitnessRegistryValue.ToString().ToLower();
            }
            else
            {
                // Null means the ProgID is not one of the mapped versions, or its key exists in
                // neither view.
                return null;
            }
        }

        public static void RegisterRedemption(string bitness, string applicationStartupPath, bool uninstall = false)
        {
            string redemptionLibraryPath = string.Empty;
            if (bitness == "x86")
            {
                redemptionLibraryPath = Path.Combine(applicationStartupPath, "Redemption.dll");
            }
            else
            {
                redemptionLibraryPath = Path.Combine(applicationStartupPath, "Redemption64.dll");
            }

            // /s suppresses regsvr32's dialogs, and the quotes keep a path with spaces as one
            // argument, for example /s "C:\App Dir\Redemption64.dll". Uninstall adds /u.
            string regsvr32Arguments = "/s \"" + redemptionLibraryPath + "\"";
            if (uninstall)
            {
                regsvr32Arguments = "/s /u \"" + redemptionLibraryPath + "\"";
            }

            // Configure the process using the StartInfo properties.
            Process process = new Process();
            process.StartInfo.FileName = "regsvr32.exe";
            process.StartInfo.Arguments = regsvr32Arguments;
            // Shell execute must be off for the output and error streams to be redirected.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            process.WaitForExit();

            // A nonzero exit code becomes an exception whose message joins the code, its Win32
            // text and both captured streams. The process is closed first, because the throw skips
            // the later Close.
            if (process.ExitCode != 0)
            {
                string message = string.Format("Exit Code: {0}, Win32 Message: {1}, Error Message: {2}, Output: {3}",
                    process.ExitCode, new Win32Exception(process.ExitCode).Message, process.StandardError.ReadToEnd(), process.StandardOutput.ReadToEnd());
                process.Close();
                throw new Exception(message);
            }

            process.Close();
        }
    }
}
