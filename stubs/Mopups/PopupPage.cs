// Stands in for Mopups.Pages.PopupPage of the Mopups library: a page that is shown above the current page.
using Microsoft.Maui.Controls;
using Mopups.Animations;

namespace Mopups.Pages;

/// <summary>
/// A page shown as a popup above the current page.
/// </summary>
public class PopupPage : ContentPage
{
    /// <summary>
    /// Whether a tap on the background closes the popup.
    /// </summary>
    public bool CloseWhenBackgroundIsClicked { get; set; } = true;

    /// <summary>
    /// The animation with which the popup appears and disappears.
    /// </summary>
    public FadeAnimation? Animation { get; set; }
}
