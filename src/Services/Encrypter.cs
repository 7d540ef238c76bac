using Stoercode.API;

namespace Stoercode.Services;

/// <summary>
///     Service for encrypting data.
/// </summary>
public class Encrypter(IEncrypting encrypting) : IEncrypter
{
    private const string PW = "PLACEHOLDER_ENCRYPTION_PASSWORD";
    private const int InitialisationVectorLength = 16;

    /// <summary>
    ///     Encrypts the given text using the provided salt.
    /// </summary>
    /// <param name="textToEncrypt">The text to be encrypted.</param>
    /// <param name="salt">The salt to be used in the encryption process.</param>
    /// <returns>The encrypted text.</returns>
    public string Encrypt(string textToEncrypt, string salt)
    {
        return encrypting.EncryptIt(textToEncrypt, PW, GenerateSalt(salt));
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
