/*
 * Turns Base64 AES-CBC ciphertext with PKCS7 padding back into text, taking the 256-bit key from
 * the SHA-256 of the key string and the IV from the UTF-8 bytes of the IV string.
 */
using Stoercode.API;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Stoercode.Droid
{
    /// <summary>
    /// Reverses <see cref="Encrypting"/>.
    /// </summary>
    public class Decrypting : IDecrypting
    {
        public string DecryptIt(string stringToDecrypt, string key, string IV)
        {
            using Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            using MemoryStream memStream = new MemoryStream(Convert.FromBase64String(stringToDecrypt));
            using ICryptoTransform decryptor = aes.CreateDecryptor(SHA256.HashData(Encoding.UTF8.GetBytes(key)), Encoding.UTF8.GetBytes(IV));
            using CryptoStream cryptoStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read);
            using StreamReader streamReader = new StreamReader(cryptoStream);
            // ReadToEnd pulls the plaintext through the decrypting stream; a wrong key or IV
            // usually surfaces here as a padding CryptographicException.
            return streamReader.ReadToEnd();
        }
    }
}
