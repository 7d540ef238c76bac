using Stoercode.API;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Services;

/// <summary>
///     Service for security
/// </summary>
public class SecurityService : ISecurityService
{
    private readonly IEncrypter _encrypter = ServiceHelper.GetService<IEncrypter>();
    private readonly IDecrypter _decrypter = ServiceHelper.GetService<IDecrypter>();
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
    private readonly IDeviceIdentifier _deviceIdentifier = ServiceHelper.GetService<IDeviceIdentifier>();
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();
    private bool _isLogOut = true;

    /// <summary>
    ///     Initializes a new instance of the <see cref="SecurityService" /> class.
    /// </summary>
    public SecurityService()
    {
        if (IsSafeEmpty(GetUsername(), GetPassword(), GetLicense()))
        {
            SaveCredentials("Placeholder", "Placeholder", DateTime.MinValue);
        }
    }

    /// <summary>
    ///     Get the current username
    /// </summary>
    /// <returns>username</returns>
    public string GetUsername()
    {
        return _databaseConnection.GetLocalTable().GetUsername();
    }

    /// <summary>
    ///     Get the current password
    /// </summary>
    /// <returns>password</returns>
    public string GetPassword()
    {
        return _databaseConnection.GetLocalTable().GetPassword();
    }

    /// <summary>
    ///     Get the current license
    /// </summary>
    /// <returns>license</returns>
    public string GetLicense()
    {
        return _databaseConnection.GetLocalTable().GetLicense();
    }

    /// <summary>
    ///     Get the current deviceidentifier
    /// </summary>
    /// <returns>deviceidentifier</returns>
    public string GetDeviceIdentifier()
    {
        var deviceIdentifier = _databaseConnection.GetLocalTable().GetDeviceIdentifier();

        if (!string.IsNullOrWhiteSpace(deviceIdentifier))
            return deviceIdentifier;

        return _deviceIdentifier.GetDeviceIdentifier();
    }

    /// <summary>
    ///     Get the current log out state
    /// </summary>
    /// <returns>log out state</returns>
    public bool GetComesFromLogOut()
    {
        return _isLogOut;
    }

    /// <summary>
    ///     Set the current log out state
    /// </summary>
    public void SetComesFromLogOut(bool isLogOut)
    {
        _isLogOut = isLogOut;
    }

    /// <summary>
    ///     Start the background licence update
    /// </summary>
    /// <returns>True/False</returns>
    public bool StartBackgroundLicenceUpdate()
    {
        try
        {
            return TryAuthenticationThroughLoginData();
        }
        catch (NoServerResponseException ex)
        {
            DebugLogger.LogException(ex, nameof(NoServerResponseException) + nameof(StartBackgroundLicenceUpdate));
            return false;
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(StartBackgroundLicenceUpdate));
            return false;
        }
    }

    /// <summary>
    ///     Checks if the last check is older than the offline time
    /// </summary>
    /// <returns></returns>
    public bool IsAccessCheckNeeded()
    {
        return _databaseConnection.GetLocalTable().GetTimeOfLastAccessCheck()
            .AddDays(_appConstants.Get_OFFLINE_TIME_TILL_LOGOUT_DOUBLE()) < DateTime.Now;
    }

    /// <summary>
    ///     Try to authenticate with the login data
    /// </summary>
    public bool TryAuthenticationThroughLoginData()
    {
        var value = TryAuthenticationThroughLoginData(GetUsername(), GetPassword());

        if (value)
            _databaseConnection.GetLocalTable().UpdateTimeOfLastAccessCheck();

        return value;
    }

    /// <summary>
    ///     Try to authenticate with the login data
    /// </summary>
    /// <param name="username">username</param>
    /// <param name="password">password</param>
    public bool TryAuthenticationThroughLoginData(string username, string password)
    {
        try
        {
            if (username != null && password != null) return CheckAuthentification(username, password);
            return false;
        }
        catch (NoServerResponseException ex)
        {
            DebugLogger.LogException(ex, nameof(NoServerResponseException) + nameof(TryAuthenticationThroughLoginData));
            return false;
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(TryAuthenticationThroughLoginData));
            return false;
        }
    }

    /// <summary>
    ///     Check with actual login data
    /// </summary>
    /// <returns>True/False</returns>
    public bool CheckAuthentificationAsync()
    {
        return CheckAuthentification(GetUsername(), GetPassword());
    }

    /// <summary>
    ///     Check with required login data
    /// </summary>
    /// <param name="username">Username</param>
    /// <param name="password">Password</param>
    /// <returns>True/False</returns>
    public bool CheckAuthentification(string username, string password)
    {
        try
        {
            if (_databaseConnection.GetAuthentificationTable().IsValid(username,
                    _encrypter.Encrypt(password, username), GetDeviceIdentifier()))
            {
                SaveCredentials(username, password, GenerateNewLicense());
                return true;
            }
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(CheckAuthentification));
        }

        return false;
    }

    /// <summary>
    ///     Deletes the saved credentials
    /// </summary>
    /// <returns></returns>
    public bool DeleteCredentials()
    {
        _databaseConnection.GetLocalTable().SaveUsername("");
        _databaseConnection.GetLocalTable().SavePassword("");
        _databaseConnection.GetLocalTable().SaveLicense("");
        _databaseConnection.GetLocalTable().SaveDeviceIdentifier("");
        return true;
    }

    /// <summary>
    ///     Deletes the saved password
    /// </summary>
    /// <returns></returns>
    public bool DeletePassword()
    {
        _databaseConnection.GetLocalTable().SavePassword("");
        return true;
    }

    /// <summary>
    ///     Decrypts a text with the salt
    /// </summary>
    /// <param name="textToDecrypt">Text to decrypt</param>
    /// <returns>Decrypted text</returns>
    public string Decrypt(string textToDecrypt)
    {
        return _decrypter.Decrypt(textToDecrypt, GetUsername());
    }

    /// <summary>
    ///     Encrypts a text with the salt
    /// </summary>
    /// <param name="textToEncrypt">Text to encrypt</param>
    /// <returns>Encrypted text</returns>
    public string Encrypt(string textToEncrypt)
    {
        return _encrypter.Encrypt(textToEncrypt, GetUsername());
    }

    /// <summary>
    ///     Generates a salt with the salt
    /// </summary>
    /// <returns>Salt</returns>
    public string GenerateSalt()
    {
        return _decrypter.GenerateSalt(GetUsername());
    }

    private bool IsSafeEmpty(string username, string password, string license)
    {
        return string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(license);
    }

    private DateTime GenerateNewLicense()
    {
        return DateTime.Now;
    }

    private void SaveCredentials(string userName, string password, DateTime lastChecked)
    {
        if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(password)) return;

        string deviceIdentifier;
        if (string.IsNullOrEmpty(GetDeviceIdentifier())) deviceIdentifier = _deviceIdentifier.GetDeviceIdentifier();
        else deviceIdentifier = GetDeviceIdentifier();

        if (IsSafeEmpty(userName, password, lastChecked.Ticks.ToString())) return;

        if (!DeleteCredentials()) return;
        _databaseConnection.GetLocalTable().SaveUsername(userName);
        _databaseConnection.GetLocalTable().SavePassword(password);
        _databaseConnection.GetLocalTable().SaveLicense(lastChecked.Ticks.ToString());
        _databaseConnection.GetLocalTable().SaveDeviceIdentifier(deviceIdentifier);
    }
}
