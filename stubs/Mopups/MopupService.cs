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

    /// <inheritdoc />
    public Task RemovePageAsync(PopupPage page, bool animate = true)
    {
        return OnMainThread(async () =>
        {
            if (!Navigation.ModalStack.Contains(page))
                throw new InvalidOperationException("The popup is not shown.");
            // a modal page below the top is reached by taking off those above it (they see Disappearing/Appearing, unlike
            // with Mopups) and putting them back unanimated
            var above = new Stack<Page>();
            while (Navigation.ModalStack[^1] != page)
                above.Push(await Navigation.PopModalAsync(false));
            await Navigation.PopModalAsync(animate);
            while (above.Count > 0)
                await Navigation.PushModalAsync(above.Pop(), false);
        });
    }

    static INavigation Navigation => Application.Current!.Windows[0].Page!.Navigation;

    static Task OnMainThread(Func<Task> action)
    {
        var dispatcher = Application.Current!.Dispatcher;
        return dispatcher.IsDispatchRequired ? dispatcher.DispatchAsync(action) : action();
    }
}
