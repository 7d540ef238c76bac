/*
 * Provides reference AES-CBC helpers that the tests use to produce and read text in the scheme
 * Encrypter and Decrypter are checked against. The key string is hashed with SHA-256 into a
 * 32-byte key, the IV is the UTF-8 bytes of the given string, and the ciphertext is carried as
 * Base64 of PKCS7-padded output. DecryptIt reverses EncryptIt when given the same key and IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace StoercodeTest.ServicesUnitTest.Util
{
    public static class UnitTestHelper
    {
        #region public methods
        public static string EncryptIt(string s, string key, string IV)
        {
            byte[] keyArray = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            // The IV must encode to exactly 16 bytes, the Rijndael default block size. A
            // 16-character ASCII salt fits, while other lengths make CreateEncryptor throw.
            byte[] IVArray = Encoding.UTF8.GetBytes(IV);
            string results; 

            RijndaelManaged rm = new RijndaelManaged();
            rm.Mode = CipherMode.CBC;
            rm.Padding = PaddingMode.PKCS7;

            using (MemoryStream memStream = new MemoryStream())
            {
                using (ICryptoTransform encryptor = rm.CreateEncryptor(keyArray, IVArray))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                        {
                            // Padding always adds bytes. The tests' 32-character ASCII text
                            // becomes 48 bytes, because a full extra block is added when the
                            // length is a multiple of 16, and those 48 bytes are 64 Base64
                            // characters.
                            streamWriter.Write(s);
                        }
                    }
                }
                // memStream is read only after the inner usings end, because disposing them
                // flushes the final padded block. ToArray still works on the closed MemoryStream.
                results = Convert.ToBase64String(memStream.ToArray());
            }
            rm.Clear();

            return results;
        }


        /// <summary>
        /// Decrypter - public methods
        /// </summary>
        public static string DecryptIt(string stringToDecrypt, string key, string IV)
        {
            byte[] keyArray = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            byte[] IVArray = Encoding.UTF8.GetBytes(IV);
            string results;

            RijndaelManaged rm = new RijndaelManaged();
            rm.Mode = CipherMode.CBC;
            rm.Padding = PaddingMode.PKCS7;

            using (MemoryStream memStream = new MemoryStream(Convert.FromBase64String(stringToDecrypt)))
            {
                using (ICryptoTransform decryptor = rm.CreateDecryptor(keyArray, IVArray))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(cryptoStream))
                        {
                            results = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            rm.Clear();

            return results;
        }
        #endregion
    }
}
