/*
 * Declares one method that takes a key and data as byte arrays and returns a byte array.
 */
namespace Stoercode.API
{
    /// <summary>
    /// IHasher
    /// </summary>
    public interface IHasher
    {
        byte[] CreateHMACSHA1(byte[] key, byte[] data);
    }
}
