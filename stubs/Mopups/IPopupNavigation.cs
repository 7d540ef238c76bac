// Stands in for Mopups.Interfaces.IPopupNavigation of the Mopups library: pushing and popping popup pages.
using Mopups.Pages;

namespace Mopups.Interfaces;

/// <summary>
/// Shows and closes popup pages.
/// </summary>
public interface IPopupNavigation
{
    /// <summary>
    /// The popups currently shown, the topmost last.
    /// </summary>
    IReadOnlyList<PopupPage> PopupStack { get; }

    /// <summary>
    /// Shows a popup above everything shown so far.
    /// </summary>
    Task PushAsync(PopupPage page, bool animate = true);

    /// <summary>
    /// Closes the topmost popup.
    /// </summary>
    Task PopAsync(bool animate = true);

    /// <summary>
    /// Closes the given popup, wherever it stands in the stack.
    /// </summary>
    Task RemovePageAsync(PopupPage page, bool animate = true);
}
