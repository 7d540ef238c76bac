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
            if (navigation.PopupStack.OfType<LoadingPopupPage>().Any())
                return Task.FromResult<IAsyncDisposable?>(this);

            MainThread.BeginInvokeOnMainThread(async void () =>
            {
                await navigation.PushAsync(new LoadingPopupPage(new LoadingPopupPageViewModel(loadingText)));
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
            if (navigation != null && navigation.PopupStack != null && navigation.PopupStack.Count > 0)
                await navigation.PopAsync(true);
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "LoadingService.DisposeAsync");
        }
    }
}
