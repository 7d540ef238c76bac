// Stands in for Mopups.Animations.FadeAnimation of the Mopups library: the settings of a popup's fade in and out.
using System.ComponentModel;
using Microsoft.Maui;
using Microsoft.Maui.Converters;

namespace Mopups.Animations;

/// <summary>
/// Fades a popup in and out.
/// </summary>
public class FadeAnimation
{
    /// <summary>
    /// Length of the fade in, in milliseconds.
    /// </summary>
    public uint DurationIn { get; set; }

    /// <summary>
    /// Length of the fade out, in milliseconds.
    /// </summary>
    public uint DurationOut { get; set; }

    /// <summary>
    /// Easing of the fade in.
    /// </summary>
    [TypeConverter(typeof(EasingTypeConverter))]
    public Easing EasingIn { get; set; } = Easing.Linear;

    /// <summary>
    /// Easing of the fade out.
    /// </summary>
    [TypeConverter(typeof(EasingTypeConverter))]
    public Easing EasingOut { get; set; } = Easing.Linear;

    /// <summary>
    /// Whether the background fades as well.
    /// </summary>
    public bool HasBackgroundAnimation { get; set; }
}
