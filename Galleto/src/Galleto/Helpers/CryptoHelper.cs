/*
 * Encrypt and Decrypt are a reversible pair. Both derive the same TripleDES key by MD5-hashing the
 * UTF-8 bytes of the key field, use ECB mode with PKCS7 padding, and pass ciphertext around as
 * Base64. MD5 is separate from them: it returns a string's UTF-8 MD5 hash as uppercase hex.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Galleto.Helpers
{
    public static class CryptoHelper
    {
        private static readonly string key = "REPLACE_WITH_ENCRYPTION_KEY";

        public static string Encrypt(string toEncrypt)
        {
            byte[] keyArray = ASCIIEncoding.UTF8.GetBytes(toEncrypt);
            MD5CryptoServiceProvider hmacmd5 = new MD5CryptoServiceProvider();
            // MD5 gives 16 bytes, which TripleDES takes as a two-part key. Decrypt derives it the
            // same way, which is why its output matches what Encrypt was given.
            byte[] keyArray2 = hmacmd5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(key));
            hmacmd5.Clear();

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray2;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform tDESEncrypt = tdes.CreateEncryptor();
            // PKCS7 pads up to a multiple of the 8-byte block, so a 5-byte input gives 8 bytes of
            // ciphertext and an 8-byte input gives 16.
            byte[] resultArray = tDESEncrypt.TransformFinalBlock(keyArray, 0, keyArray.Length);
            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(string cipherString)
        {
            byte[] keyArray;
            // Input that is not valid Base64 throws a FormatException here, before any decryption.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            MD5CryptoServiceProvider hmacmd5 = new MD5CryptoServiceProvider();
            keyArray = hmacmd5.ComputeHash(ASCIIEncoding.UTF8.GetBytes(key));
            hmacmd5.Clear();


            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return ASCIIEncoding.UTF8.GetString(resultArray);
        }


        public static string MD5(string value)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            bytes = md5.ComputeHash(bytes);

            StringBuilder builder = new StringBuilder();
            foreach (var b in bytes)
            {
                builder.Append(b.ToString("x2").ToLower());
            }

            // Each byte becomes two hex digits, giving 32 characters, and the whole result is
            // uppercased whatever the per-byte casing was.
            return builder.ToString().ToUpper();
        }
    }
}
