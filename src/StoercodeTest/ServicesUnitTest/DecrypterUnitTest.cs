using Stoercode.API;
using StoercodeTest.ServicesUnitTest.Util;
 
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
			
		}
	}
}
