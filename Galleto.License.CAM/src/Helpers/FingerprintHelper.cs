using System;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

namespace Galleto.License.CAM.Helpers
{
    internal static class FingerprintHelper
    {
        /// <summary>
        /// Returns a SHA1 uppercase finferprint of form
        /// UPPER(SHA1(SecretPhrase + '-' + SHA1(Dataset)))
        /// </summary>
        public static string GenerateFingerprint(string data, string secretPhrase)
        {
            string dataSHA1 = SHA1HashStringForUTF8String(data);
            string fprintSHA1 = SHA1HashStringForUTF8String(secretPhrase + "-" + dataSHA1).ToUpper();
            return fprintSHA1;
        }

        /// <summary>
        /// Returns a SHA1 HEX string of a string
        /// </summary>
        private static string SHA1HashStringForUTF8String(string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s);

            var sha1 = SHA1.Create();
            var hashBytes = sha1.ComputeHash(bytes);

            return HexStringFromBytes(hashBytes);
        }

        /// <summary>
        /// Returns a HEX string of a byte array
        /// </summary>
        private static string HexStringFromBytes(byte[] bytes)
        {
            var sb = new StringBuilder();

            foreach (var b in bytes)
            {
                var hex = b.ToString("x2");
                sb.Append(hex);
            }

            return sb.ToString();
        }
    }
}
