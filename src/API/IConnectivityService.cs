namespace Stoercode.API
{
    /// <summary>
    /// IConnectivityService
    /// </summary>
    public interface IConnectivityService
    {
        /// <summary>
        /// Checks the internet access.
        /// </summary>
        bool CheckInternet();
    }
}
