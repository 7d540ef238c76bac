/*
 * Declares string decryption that takes the text, a key and an IV, all as strings.
 */
namespace Stoercode.API
{
    /// <summary>
    /// IDecrypting
    /// </summary>
    public interface IDecrypting
    {
        string DecryptIt(string stringToDecrypt, string key, string IV);
    }
}
