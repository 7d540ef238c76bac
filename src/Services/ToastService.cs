using Mopups.Interfaces;
using Mopups.Services;
using Stoercode.GUI;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Services;

/// <summary>
///     This service is used to show a Toast
/// </summary>
public class ToastService : API.IToastService, IAsyncDisposable
{
    private readonly IPopupNavigation _navigation = MopupService.Instance;

    /// <summary>
    ///     This method shows a Toast without dispose
    /// </summary>
    public async Task ShowNoDispose(string toastText)
    {
        try
        {
            await using var dispose = await Show(toastText);

            await Task.Delay(1500);
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(ToastService) + "." + nameof(ShowNoDispose));
        }
    }

    /// <summary>
    ///     This method shows a Toast
    /// </summary>
    public async Task<IAsyncDisposable?> Show(string toastText)
    {
        try
        {
            if (_navigation != null)
            {
                await _navigation.PushAsync(new CustomToastPage(new CustomToastPageViewModel(toastText)));
                return this;
            }

            return null;
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(ToastService) + "." + nameof(Show));
            return null;
        }
    }

    /// <summary>
    ///     This method disposes the Toast
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        try
        {
            await PopAsync();
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, nameof(ToastService) + "." + nameof(DisposeAsync));
        }
    }

    private async Task PopAsync()
    {
        // the oldest toast shown, not the top popup: a popup pushed after the toast stays
        var toast = _navigation?.PopupStack?.OfType<CustomToastPage>().FirstOrDefault();
        if (toast != null)
            await _navigation.RemovePageAsync(toast, true);
    }
}
