// Stands in for Mopups.Services.MopupService of the Mopups library: popups are modal pages of the app's current window.
using Microsoft.Maui.Controls;
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Services;

/// <summary>
/// Shows popups as modal pages of the app's first window, on the main thread.
/// </summary>
public class MopupService : IPopupNavigation
{
    /// <summary>
    /// The one popup navigation of the app.
    /// </summary>
    public static IPopupNavigation Instance { get; } = new MopupService();

    /// <inheritdoc />
    public IReadOnlyList<PopupPage> PopupStack => Navigation.ModalStack.OfType<PopupPage>().ToList();

    /// <inheritdoc />
    public Task PushAsync(PopupPage page, bool animate = true)
    {
        return OnMainThread(() => Navigation.PushModalAsync(page, animate));
    }

    /// <inheritdoc />
    public Task PopAsync(bool animate = true)
    {
        return OnMainThread(async () =>
        {
            if (Navigation.ModalStack.LastOrDefault() is not PopupPage)
                throw new InvalidOperationException("No popup is shown.");
            await Navigation.PopModalAsync(animate);
        });
    }

    static INavigation Navigation => Application.Current!.Windows[0].Page!.Navigation;

    static Task OnMainThread(Func<Task> action)
    {
        var dispatcher = Application.Current!.Dispatcher;
        return dispatcher.IsDispatchRequired ? dispatcher.DispatchAsync(action) : action();
    }
}
