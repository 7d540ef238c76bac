/*
 * Computes an HMAC-SHA1 over the data with the given key through the static one-shot HashData
 * call.
 */
using Stoercode.API;
using System.Security.Cryptography;

namespace Stoercode.Droid
{
    /// <summary>
    /// HMAC-SHA1 hashing.
    /// </summary>
    public class NativeHasher : IHasher
    {
        public byte[] CreateHMACSHA1(byte[] key, byte[] data)
        {
            return HMACSHA1.HashData(key, data);
        }
    }
}
