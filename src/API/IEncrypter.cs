namespace Stoercode.API
{
    /// <summary>
    /// The iEncrypter interface.
    /// </summary>
    public interface IEncrypter
    {
        /// <summary>
        /// The Encrypt method.
        /// </summary>
        /// <returns>
        /// The encrpyted text as string.
        /// </returns>
        /// <param name='textToEncrypt'>
        /// The text to encrypt.
        /// </param>
        /// <param name='salt'>
        /// The salt to encrypt the text.
        /// </param>
        string Encrypt(string textToEncrypt, string salt);

        /// <summary>
        /// The GenerateSalt method.
        /// </summary>
        /// <returns>
        /// The salt as string.
        /// </returns>
        /// <param name='salt'>
        /// The salt to encrypt the text.
        /// </param>
        string GenerateSalt(string salt);
    }
}
