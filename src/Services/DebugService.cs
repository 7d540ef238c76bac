using Stoercode.API;

namespace Stoercode.Services;

/// <summary>
///     Service for handle the debugging state of the application.
/// </summary>
public class DebugService : IDebugService
{
    private const string DebugPrefKey = "DebuggingEnabled";

    /// <summary>
    ///     Checks if debugging is enabled.
    /// </summary>
    /// <returns>True if debugging is enabled, false otherwise.</returns>
    public bool IsDebuggingEnabled()
    {
        return Preferences.Get(DebugPrefKey, false);
    }

    /// <summary>
    ///     Sets the debugging state.
    /// </summary>
    /// <param name="enabled">True to enable debugging, false to disable.</param>
    public void SetDebuggingEnabled(bool enabled)
    {
        Preferences.Set(DebugPrefKey, enabled);
    }
}
