using Stoercode.API;

namespace Stoercode.Services;

/// <summary>
///     Service for decrypting data.
/// </summary>
public class Decrypter(IDecrypting decrypting) : IDecrypter
{
    private const string PW = "PLACEHOLDER_ENCRYPTION_PASSWORD";
    private const int InitialisationVectorLength = 16;

    /// <summary>
    ///     Decrypts the given text using the provided salt.
    /// </summary>
    /// <param name="textToDecrypt">The text to be decrypted.</param>
    /// <param name="salt">The salt to be used in the decryption process.</param>
    /// <returns>The decrypted text.</returns>
    public string Decrypt(string textToDecrypt, string salt)
    {
        return decrypting.DecryptIt(textToDecrypt, PW, GenerateSalt(salt));
    }

    /// <summary>
    ///     Generates a salt based on the given salt.
    /// </summary>
    /// <param name="salt">The salt to be used in the salt generation process.</param>
    /// <returns>The generated salt.</returns>
    public string GenerateSalt(string salt)
    {
        if (salt.Length == 0)
            salt = PW;

        while (salt.Length < InitialisationVectorLength)
            salt += salt;

        return salt[..InitialisationVectorLength];
    }
}
