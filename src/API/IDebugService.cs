namespace Stoercode.API
{
    public interface IDebugService
    {
        /// <summary>
        /// Checks if app is in debugging mode.
        /// </summary>
        /// <returns>The debugging enabled.</returns>
        bool IsDebuggingEnabled();

        /// <summary>
        /// Sets the debugging enabled.
        /// </summary>
        /// <param name="enabled">If set to<c> true</c> enabled.</param>
        void SetDebuggingEnabled(bool enabled);
    }
}
