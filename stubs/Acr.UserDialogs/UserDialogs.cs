// Stands in for Acr.UserDialogs.UserDialogs of the Acr.UserDialogs library: dialogs shown through the current page's alert.
using Microsoft.Maui.Controls;

namespace Acr.UserDialogs;

/// <summary>
/// Shows alerts and questions on the page currently shown, on the main thread.
/// </summary>
public class UserDialogs
{
    /// <summary>
    /// The one dialog service of the app.
    /// </summary>
    public static UserDialogs Instance { get; } = new UserDialogs();

    /// <summary>
    /// Shows <paramref name="message"/> with an OK button; does not wait for it.
    /// </summary>
    public void Alert(string message, string title, string okText)
    {
        _ = OnMainThread(() => CurrentPage.DisplayAlertAsync(title, message, okText));
    }

    /// <summary>
    /// Asks the question of <paramref name="config"/>; true when the user answers with <see cref="ConfirmConfig.OkText"/>.
    /// </summary>
    public Task<bool> ConfirmAsync(ConfirmConfig config)
    {
        return OnMainThread(() => CurrentPage.DisplayAlertAsync(config.Title, config.Message, config.OkText, config.CancelText));
    }

    static Page CurrentPage
    {
        get
        {
            Page root = Application.Current!.Windows[0].Page!;
            return root.Navigation.ModalStack.LastOrDefault()
                ?? (root as NavigationPage)?.CurrentPage
                ?? root;
        }
    }

    static Task<T> OnMainThread<T>(Func<Task<T>> action)
    {
        var dispatcher = Application.Current!.Dispatcher;
        return dispatcher.IsDispatchRequired ? dispatcher.DispatchAsync(action) : action();
    }

    static Task OnMainThread(Func<Task> action)
    {
        var dispatcher = Application.Current!.Dispatcher;
        return dispatcher.IsDispatchRequired ? dispatcher.DispatchAsync(action) : action();
    }
}
