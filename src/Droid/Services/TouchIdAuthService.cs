using Microsoft.Maui.Controls;
using Stoercode.API;

namespace Stoercode.Droid.Services
{
    /// <summary>
    /// Biometric prompt of Android 10 and later. The device has no biometric hardware, so every prompt fails.
    /// </summary>
    public class TouchIdAuthService : IBiometricPieAuthenticate
    {
        public bool CheckSDKGreater29()
        {
            return (int)Android.OS.Build.VERSION.SdkInt > 29;
        }

        public void RegisterOrAuthenticate()
        {
            MessagingCenter.Send<object>(this, "Fail");
        }
    }
}
