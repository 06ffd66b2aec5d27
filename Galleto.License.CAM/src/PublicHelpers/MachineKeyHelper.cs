/*
 * Computes one machine key per process in the static constructor. An operating-system serial and a
 * baseboard serial are read through WMI, and the catch block supplies other values when WMI throws
 * NotImplementedException. The two values are joined with ' ## ', hashed with MD5 and rendered as
 * 32 uppercase hex digits. The getter only returns that cached string.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;

// ReSharper disable LoopCanBeConvertedToQuery

namespace Galleto.License.CAM.PublicHelpers
{
    /// <summary>
    /// Helping class used to get a machine hash
    /// </summary>
    public static class MachineKeyHelper
    {
        private static string softwareId;
        private static string hardwareId;

        static MachineKeyHelper()
        {
            // Only NotImplementedException is handled. Any other exception escapes the static
            // constructor, and every later use of the class then fails with
            // TypeInitializationException.
            try
            {
                GetSerials();
            }
            catch (NotImplementedException)
            {
                // WMI is not implemented under Mono: the host name and the OS's machine id stand for the serials
                softwareId = Environment.MachineName;
                // Empty when the file is missing, so the key then depends on the host name alone.
                hardwareId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : string.Empty;
            }

            using (var md5Hasher = MD5.Create())
            {
                // Serials 'A' and 'B' give the hashed text 'A ## B'; a null id is joined as an
                // empty string on its side of the separator.
                byte[] idsBAll = Encoding.UTF8.GetBytes(string.Join(" ## ", new[] { softwareId, hardwareId }));
                idsBAll = md5Hasher.ComputeHash(idsBAll);

                cryptedMachineKey = idsBAll.Aggregate(new StringBuilder(), (sb, b) => sb.Append(b.ToString("X2")), sb => sb.ToString());
            }
        }

        private static string cryptedMachineKey;

        /// <summary>
        /// Returns a machine hash that is 128 bits in length
        /// </summary>
        public static string CryptedMachineKey
        {
            get
            {
                return cryptedMachineKey;
            }
        }

        private static void GetSerials()
        {
            using (var mos = new ManagementObjectSearcher("Select * From Win32_OperatingSystem"))
            {
                using (var objCollection = mos.Get())
                {
                    // Takes the first non-null SerialNumber among the returned objects. When there
                    // is none, FirstOrDefault yields null and string.Format turns it into an empty
                    // string.
                    var searchSn = objCollection.OfType<ManagementObject>().Select(mo => mo["SerialNumber"]).FirstOrDefault(sn => (sn != null));
                    softwareId = string.Format("{0}", searchSn);
                }
            }

            using (var mos = new ManagementObjectSearcher("SELECT * From Win32_BaseBoard"))
            {
                using (var objCollection = mos.Get())
                {
                    var searchPi = objCollection.OfType<ManagementObject>().Select(mo => mo["SerialNumber"]).FirstOrDefault(pi => (pi != null));
                    hardwareId = string.Format("{0}", searchPi);
                }
            }
        }
    }
}
