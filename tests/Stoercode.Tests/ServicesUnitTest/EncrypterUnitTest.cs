/*
 * Checks, for an empty, a short and a long username, that Encrypter's output equals
 * UnitTestHelper.EncryptIt with the same password and Encrypter's salt, and that Decrypter
 * reverses it.
 */
using Stoercode.API;
using Stoercode.Droid;
using Stoercode.Services;
using StoercodeTest.ServicesUnitTest.Util;
using Xunit;
 
namespace StoercodeTest.ServicesUnitTest
{
    public class EncrypterUnitTest
	{
		const string textToEncrypt = "ExampleFirmWaterAndHeating2021!$";

		readonly IEncrypter encrypter;
		readonly IDecrypter decrypter;

		public EncrypterUnitTest()
		{
			encrypter = new Encrypter(new Encrypting());
			decrypter = new Decrypter(new Decrypting());
		}

		[Theory]
		[InlineData("")]
		[InlineData("Robin")]
		[InlineData("robin.mustermann@firma.example")]
		public void EncryptsWithTheServerSchemeAndRoundTrips(string username)
		{
			string encrypted = encrypter.Encrypt(textToEncrypt, username);

			Assert.NotEqual(textToEncrypt, encrypted);
			// Exact equality is possible only because the IV is the deterministic salt, so the
			// same text and user always give the same ciphertext.
			Assert.Equal(UnitTestHelper.EncryptIt(textToEncrypt, "PLACEHOLDER_ENCRYPTION_PASSWORD", encrypter.GenerateSalt(username)), encrypted);
			Assert.Equal(textToEncrypt, decrypter.Decrypt(encrypted, username));
		}
	}
}
