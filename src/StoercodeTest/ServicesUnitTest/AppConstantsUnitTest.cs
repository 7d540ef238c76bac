namespace StoercodeTest.ServicesUnitTest
{
    public class AppConstantsUnitTest
    {
        public void AppConstantsTest()
        {

        }
    }
}
