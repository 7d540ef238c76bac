/*
 * Converts strings to and from Base64 ciphertext with Rijndael in CBC mode with PKCS7 padding,
 * using a key and IV supplied by the caller. Decryption restores the text only when it gets the
 * same key and IV used for encryption.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Stoercode.Persistence
{
    public class DecryptEncryptTester
    {
        public DecryptEncryptTester() { }

        public static string EncryptIt(string s, byte[] key, byte[] IV)
        {
            string encrypted;

            RijndaelManaged aesCryptoServiceProvider = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
            using (MemoryStream memoryStream = new())
            {
                // Disposing the writer and the crypto stream at the end of this block flushes the
                // final padded block into memoryStream before ToArray reads it.
                using (ICryptoTransform transform = aesCryptoServiceProvider.CreateEncryptor(key, IV))
                {
                    using CryptoStream cryptoStream = new(memoryStream, transform, CryptoStreamMode.Write);
                    using StreamWriter streamWriter = new(cryptoStream);
                    streamWriter.Write(s);
                }
                // For example, a 5-character ASCII string becomes 5 UTF-8 bytes, is padded to one
                // 16-byte block, and turns into 24 Base64 characters.
                encrypted = Convert.ToBase64String(memoryStream.ToArray());
            }
            aesCryptoServiceProvider.Clear();

            return encrypted;
        }   

        public static string DecryptIt(string s, byte[] key, byte[] IV)
        {
            string result;

            RijndaelManaged cryptoServiceProvider = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };

            // Input that is not valid Base64 throws FormatException here, before any decryption
            // starts.
            using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(s)))
            {
                using (ICryptoTransform transform = cryptoServiceProvider.CreateDecryptor(key, IV))
                {
                    using CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
                    using StreamReader streamReader = new StreamReader(cryptoStream);
                    result = streamReader.ReadToEnd();
                }
            }
            cryptoServiceProvider.Clear();

            return result;
        }
    }
}
