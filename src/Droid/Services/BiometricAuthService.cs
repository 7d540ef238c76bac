/*
 * Reports that no biometric check is available: the type is "None", fingerprint use is off, and
 * authentication finishes at once with false.
 */
using Stoercode.API;
using System.Threading.Tasks;

namespace Stoercode.Droid.Services
{
    /// <summary>
    /// Fingerprint authentication. The device has no biometric hardware.
    /// </summary>
    public class BiometricAuthService : IBiometricAuthenticateService
    {
        public string GetAuthenticationType()
        {
            return "None";
        }

        public Task<bool> AuthenticateUserIDWithTouchID()
        {
            return Task.FromResult(false);
        }

        public bool FingerprintEnabled()
        {
            return false;
        }
    }
}
