/*
 * Encrypts and decrypts strings with a password. Both directions derive the same Rijndael key and
 * IV from the password and a fixed salt, then run the bytes through a CryptoStream in memory. Text
 * is converted to bytes with UTF-8, and the ciphertext is carried as Base64. Decrypt reverses
 * Encrypt only when given the same password, because the key and IV depend on nothing else.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace Galleto
{
    public static class Crypto
    {
        /// <summary>
        /// One salt is shared by every derivation, so a given password always yields the same key
        /// and IV.
        /// </summary>
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("Ent3r your oWn S@lt v@lu# h#r3");
        #region Encrypt
        public static string Encrypt(string textToEncrypt, string encryptionPassword)
        {
            RijndaelManaged algorithm = GetAlgorithm(encryptionPassword);
            byte[] encrypted;
            using (ICryptoTransform encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV))
            {
                var data = Encoding.UTF8.GetBytes(textToEncrypt);
                encrypted = InMemoryCrypt(data, encryptor);
            }
            return Convert.ToBase64String(encrypted);
        }
        #endregion
        #region Decrypt
        public static string Decrypt(string encryptedText, string encryptionPassword)
        {
            RijndaelManaged algorithm = GetAlgorithm(encryptionPassword);
            byte[] decrypted;
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
            {
                var data = Convert.FromBase64String(encryptedText);
                decrypted = InMemoryCrypt(data, decryptor);
            }
            return Encoding.UTF8.GetString(decrypted);
        }
        #endregion
        #region InMemoryCrypt

        /// <summary>
        /// Disposing the CryptoStream before reading the MemoryStream flushes the final padded
        /// block, so reading inside the using would return incomplete output.
        /// </summary>
        private static byte[] InMemoryCrypt(byte[] data, ICryptoTransform transform)
        {
            MemoryStream memory = new MemoryStream();
            using (Stream stream = new CryptoStream(memory, transform, CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
            }
            return memory.ToArray();
        }

        private static RijndaelManaged GetAlgorithm(string encryptionPassword)
        {
            // Create an encryption key from the encryptionPassword and salt.
            var key = new Rfc2898DeriveBytes(encryptionPassword, salt);

            // Declare that we are going to use the Rijndael algorithm with the key that we've just got.
            var algorithm = new RijndaelManaged();

            // Set the key bytes, these must be multiples of 8 from 128 to 256
            int bytesForKey = algorithm.KeySize / 8;
            int bytesForIV = algorithm.BlockSize / 8;
            // Key and IV come from successive GetBytes calls on one derivation, so the IV is the
            // bytes that follow the key. With RijndaelManaged's default sizes, that is 32 key
            // bytes and then 16 IV bytes.
            algorithm.Key = key.GetBytes(bytesForKey);
            algorithm.IV = key.GetBytes(bytesForIV);
            return algorithm;
        }
        #endregion
    }
}
