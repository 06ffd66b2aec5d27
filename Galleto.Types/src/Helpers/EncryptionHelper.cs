/*
 * Encrypts strings to Base64 and back with Rijndael, using a key and IV derived through PBKDF2
 * (Rfc2898DeriveBytes) from the class's password and fixed salt. Encrypt and Decrypt each build a
 * fresh algorithm with GetAlgorithm. The derivation gives the same result every time, so both
 * sides get the same key and IV. Each then passes its bytes through InMemoryCrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Galleto.Types.Helpers
{
    public static class EncryptionHelper
    {
        public static readonly string encryptionPassword = "YOUR_ENCRYPTION_PASSWORD";
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("Ent3r your oWn S@lt v@lu# h#r3");

        public static string Encrypt(string textToEncrypt)
        {
            var algorithm = GetAlgorithm(encryptionPassword);

            byte[] encryptedBytes;
            using (var encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV))
            {
                encryptedBytes = InMemoryCrypt(Encoding.UTF8.GetBytes(textToEncrypt), encryptor);
            }
            return Convert.ToBase64String(encryptedBytes);
        }

        public static string Decrypt(string encryptedText)
        {
            var algorithm = GetAlgorithm(encryptionPassword);

            byte[] clearBytes;
            using (var decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
            {
                clearBytes = InMemoryCrypt(Convert.FromBase64String(encryptedText), decryptor);
            }
            return Encoding.UTF8.GetString(clearBytes);
        }

        private static byte[] InMemoryCrypt(byte[] data, ICryptoTransform transform)
        {
            MemoryStream memory = new MemoryStream();
            using (Stream stream = new CryptoStream(memory, transform, CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
            }

            // The array is read only after the using block, because disposing the CryptoStream
            // writes the final padded block; ToArray still works on the closed MemoryStream.
            return memory.ToArray();
        }

        private static RijndaelManaged GetAlgorithm(string encryptionPassword)
        {
            Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(encryptionPassword, salt);
            RijndaelManaged algorithm = new RijndaelManaged();
            int bytesForKey = algorithm.KeySize / 8;
            int bytesForIV = algorithm.BlockSize / 8;
            // With RijndaelManaged defaults (256-bit key, 128-bit block), this takes 32 key bytes
            // and then the next 16 bytes from the same stream for the IV, so swapping the two
            // calls changes both values.
            algorithm.Key = rfc.GetBytes(bytesForKey);
            algorithm.IV = rfc.GetBytes(bytesForIV);
            return algorithm;
        }
    }
}
