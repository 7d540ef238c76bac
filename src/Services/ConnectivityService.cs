using Stoercode.Logic.HelperClasses;

namespace Stoercode.Services;

/// <summary>
///     Method to check if the device has internet access
/// </summary>
public class ConnectivityService : API.IConnectivityService
{
    private readonly HttpClient _httpClient;
    private readonly string _checkUrl;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConnectivityService" /> class.
    /// </summary>
    /// <param name="checkUrl">The URL to check for internet connectivity. Default is Google's connectivity check URL.</param>
    public ConnectivityService(string checkUrl = "https://clients3.google.com/generate_204")
    {
        _httpClient = new HttpClient();
        _checkUrl = checkUrl;
    }

    /// <summary>
    ///     Method to check if the device has internet access
    /// </summary>
    public bool CheckInternet()
    {
        return Task.Run(CheckInternetAsync).GetAwaiter().GetResult();
    }

    private async Task<bool> CheckInternetAsync()
    {
        return Connectivity.Current.NetworkAccess == NetworkAccess.Internet
               && await HasReliableInternetAsync();
    }

    /// <summary>
    ///     Checks if the device has reliable internet access by sending an HTTP request to a known connectivity check URL.
    /// </summary>
    /// <param name="timeoutMilliseconds">
    ///     The timeout duration in milliseconds. Default is 5000 milliseconds (5 seconds).
    /// </param>
    public async Task<bool> HasReliableInternetAsync(int timeoutMilliseconds = 5000)
    {
        try
        {
            using var cts = new CancellationTokenSource(timeoutMilliseconds);

            using var request = new HttpRequestMessage(HttpMethod.Head, _checkUrl);
            using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cts.Token);
            return response.IsSuccessStatusCode;
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(HasReliableInternetAsync));
            return false;
        }
    }
}
