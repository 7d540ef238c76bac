// Stands in for CommunityToolkit.Maui.Converters.StringToListConverter of the CommunityToolkit.Maui library.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// Splits a string into a list at a separator.
/// </summary>
public class StringToListConverter
{
    /// <summary>
    /// The separator to split at.
    /// </summary>
    public string Separator { get; set; } = " ";

    /// <summary>
    /// Whether the parts are trimmed and empty ones dropped.
    /// </summary>
    public StringSplitOptions SplitOptions { get; set; } = StringSplitOptions.None;

    /// <summary>
    /// Splits <paramref name="value"/> at <see cref="Separator"/>.
    /// </summary>
    public IEnumerable<string> ConvertFrom(string value, object? parameter, CultureInfo? culture)
    {
        return value.Split(Separator, SplitOptions);
    }
}
