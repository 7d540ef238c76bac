namespace Stoercode.API
{
    /// <summary>
    /// I aes decrypter.
    /// </summary>
    public interface IDecrypter
    {
        /// <summary>
        /// The Decrypt method.
        /// </summary>
        /// <returns>
        /// The decrypted text as string.
        /// </returns>
        /// <param name='textToDecrypt'>
        /// The text to decrypt.
        /// </param>
        /// <param name='salt'>
        /// The salt to decrypt the text.
        /// </param>
        string Decrypt(string textToDecrypt, string salt);

        /// <summary>
        /// The GenerateSalt method.
        /// </summary>
        /// <returns>
        /// The salt as string.
        /// </returns>
        /// <param name='salt'>
        /// The salt to decrypt the text.
        /// </param>
        string GenerateSalt(string salt);
    }
}
