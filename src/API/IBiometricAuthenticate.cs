#region Using Directives

using System.Threading.Tasks;

#endregion

namespace Stoercode.API
{
    /// <summary>
    /// IBiometricAuthenticateService
    /// </summary>
    public interface IBiometricAuthenticateService
    {
        /// <summary>
        /// String that is returned depends on Authentication Type recognized.
        /// </summary>
        /// <returns>string</returns>
        string GetAuthenticationType();

        /// <summary>
        /// Authenticate using default implementation by Xamarin
        /// </summary>
        /// <returns>success type as bool</returns>
        Task<bool> AuthenticateUserIDWithTouchID();

        bool FingerprintEnabled();
    }

        /// <summary>
        /// IBiometricPieAuthenticate
        /// </summary>
    public interface IBiometricPieAuthenticate
    {
        void RegisterOrAuthenticate();
        bool CheckSDKGreater29();
    }
}
