// Stands in for Sharpnado.Tabs.DelayedView of the Sharpnado.Tabs library: here it shows its content at once.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.Tabs")]

namespace Sharpnado.Tabs;

/// <summary>
/// A view that shows its content.
/// </summary>
public class DelayedView : ContentView
{
    /// <summary>
    /// Backing property of <see cref="Animate"/>.
    /// </summary>
    public static readonly BindableProperty AnimateProperty =
        BindableProperty.Create(nameof(Animate), typeof(bool), typeof(DelayedView), false);

    /// <summary>
    /// Backing property of <see cref="AccentColor"/>.
    /// </summary>
    public static readonly BindableProperty AccentColorProperty =
        BindableProperty.Create(nameof(AccentColor), typeof(Color), typeof(DelayedView), null);

    /// <summary>
    /// Backing property of <see cref="UseActivityIndicator"/>.
    /// </summary>
    public static readonly BindableProperty UseActivityIndicatorProperty =
        BindableProperty.Create(nameof(UseActivityIndicator), typeof(bool), typeof(DelayedView), false);

    /// <summary>
    /// Whether the content fades in.
    /// </summary>
    public bool Animate
    {
        get => (bool)GetValue(AnimateProperty);
        set => SetValue(AnimateProperty, value);
    }

    /// <summary>
    /// Colour of the activity indicator.
    /// </summary>
    public Color? AccentColor
    {
        get => (Color?)GetValue(AccentColorProperty);
        set => SetValue(AccentColorProperty, value);
    }

    /// <summary>
    /// Whether an activity indicator shows until the content is there.
    /// </summary>
    public bool UseActivityIndicator
    {
        get => (bool)GetValue(UseActivityIndicatorProperty);
        set => SetValue(UseActivityIndicatorProperty, value);
    }
}
