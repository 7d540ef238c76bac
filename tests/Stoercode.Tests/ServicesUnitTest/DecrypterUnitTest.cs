/*
 * Checks that Decrypter derives the per-user salt and decrypts text that UnitTestHelper.EncryptIt
 * produced with that salt as its IV.
 */
using Stoercode.API;
using Stoercode.Droid;
using Stoercode.Services;
using StoercodeTest.ServicesUnitTest.Util;
using Xunit;
 
namespace StoercodeTest.ServicesUnitTest
{
    public class DecrypterUnitTest
	{

	    const string textToEncrypt = "ExampleFirmWaterAndHeating2021!$";
		const string noUsername = "";
		const string usernameToShort = "Robin";
		const string usernameToLong = "robin.mustermann@firma.example";

		readonly IDecrypter decrypter;

		public DecrypterUnitTest()
		{ 
			decrypter = new Decrypter(new Decrypting());
		}

		[Theory]
		[InlineData(noUsername, "PLACEHOLDER_ENCR")]
		[InlineData(usernameToShort, "RobinRobinRobinR")]
		[InlineData(usernameToLong, "robin.mustermann")]
		public void DecryptsWhatTheServerSchemeEncryptsWithTheSaltOfTheUser(string username, string salt)
		{
			// Each case yields 16 characters: an empty name gets a fixed value, a five-character
			// name repeats to fill 16, and a longer name is cut to its first 16.
			Assert.Equal(salt, decrypter.GenerateSalt(username));

			string encrypted = UnitTestHelper.EncryptIt(textToEncrypt, "PLACEHOLDER_ENCRYPTION_PASSWORD", salt);

			Assert.Equal(textToEncrypt, decrypter.Decrypt(encrypted, username));
		}
	}
}
