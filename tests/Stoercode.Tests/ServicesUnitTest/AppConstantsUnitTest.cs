using Stoercode;
using Stoercode.API;
using Xunit;

namespace StoercodeTest.ServicesUnitTest
{
    public class AppConstantsUnitTest
    {
        [Fact]
        public void AppConstantsTest()
        {
            IAppConstants appConstants = new AppConstants();

            // LocalDatabase opens "StoercodeDB.db" literally, the converters open this name: both must be one file.
            Assert.Equal("StoercodeDB.db", appConstants.Get_LOCAL_FILEPATH_TO_STOERCODE_DB());
            // NavigationInfo and the feedback prefill parse the breadcrumbs with these literals.
            Assert.Equal("#:i>", appConstants.Get_BREADCRUMP_REGEX_STARTS_WITH_I());
            Assert.Equal("#:e>", appConstants.Get_BREADCRUMP_REGEX_STARTS_WITH_E());
            Assert.Equal("TouchId", appConstants.Get_LOGIN_IOS_TOUCH_ID());
            Assert.Equal("FaceId", appConstants.Get_LOGIN_IOS_FACE_ID());
            // callers format these with one and seven values
            Assert.Contains("r", string.Format(appConstants.Get_FORMAT_STRING_FEEDBACK_REASON(), "r"));
            Assert.Contains("7", string.Format(appConstants.Get_FORMAT_STRING_FEEDBACK_DATA(), "1", "2", "3", "4", "5", "6", "7"));
            Assert.NotEmpty(Convert.FromBase64String(appConstants.Get_DEFAULT_LOGO()));
            Assert.NotEmpty(Convert.FromBase64String(appConstants.Get_DEFAULT_IMAGE_NOT_CONVERTED()));
            Assert.StartsWith(Environment.GetEnvironmentVariable("STOERCODE_SERVER") ?? "http://127.0.0.1:5080/", appConstants.Get_REQUEST_URI());
        }
    }
}
