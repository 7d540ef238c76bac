using Mopups.Interfaces;
using Mopups.Services;
using Stoercode.GUI;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Services;

/// <summary>
///     This service is used to show a loading screen
/// </summary>
public class LoadingService : API.ILoadingService, IAsyncDisposable
{
    private readonly IPopupNavigation navigation;
    private LoadingPopupPage page;
    private int nestedShows;

    /// <summary>
    ///     Default constructor for initializing the instance of the <see cref="LoadingService" /> class.
    /// </summary>
    public LoadingService()
    {
        navigation = MopupService.Instance;
    }

    /// <summary>
    ///     This method shows the loading screen
    /// </summary>
    /// <param name="loadingText"></param>
    /// <returns>
    ///     returns async disposable of the loadingpage so that in case of using UserDialogs the async disposable knows
    ///     which loadingpage it should close
    /// </returns>
    public Task<IAsyncDisposable?> Show(string loadingText)
    {
        try
        {
            // a Show while the loading screen is open keeps it; the dispose of that Show leaves it open
            if (page != null)
            {
                nestedShows++;
                return Task.FromResult<IAsyncDisposable?>(this);
            }

            var shown = page = new LoadingPopupPage(new LoadingPopupPageViewModel(loadingText));
            MainThread.BeginInvokeOnMainThread(async void () =>
            {
                await navigation.PushAsync(shown);
            });

            return Task.FromResult<IAsyncDisposable?>(this);
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "LoadingService.Show");
            return Task.FromResult<IAsyncDisposable?>(null);
        }
    }

    /// <summary>
    ///     Disposes the service
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        try
        {
            if (nestedShows > 0)
            {
                nestedShows--;
                return;
            }

            // closes the loading screen this service opened, not whatever popup is on top
            var shown = page;
            page = null;
            if (shown != null)
                await navigation.RemovePageAsync(shown, true);
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "LoadingService.DisposeAsync");
        }
    }
}
