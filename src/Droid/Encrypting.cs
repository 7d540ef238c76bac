using Stoercode.API;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Stoercode.Droid
{
    /// <summary>
    /// AES-CBC (PKCS7) encryption; the key is the SHA-256 of the key string, the IV the bytes of the salt.
    /// </summary>
    public class Encrypting : IEncrypting
    {
        public string EncryptIt(string s, string key, string IV)
        {
            using Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            using MemoryStream memStream = new MemoryStream();
            using (ICryptoTransform encryptor = aes.CreateEncryptor(SHA256.HashData(Encoding.UTF8.GetBytes(key)), Encoding.UTF8.GetBytes(IV)))
            using (CryptoStream cryptoStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write))
            using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
            {
                streamWriter.Write(s);
            }
            return Convert.ToBase64String(memStream.ToArray());
        }
    }
}
