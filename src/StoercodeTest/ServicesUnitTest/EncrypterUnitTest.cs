using Stoercode.API;
 
namespace StoercodeTest.ServicesUnitTest
{
    public class EncrypterUnitTest
	{
		public EncrypterUnitTest()
		{
		}
	}
}
