/*
 * Declares a two-way breadcrumb conversion: Convert and ConvertBack take a value, target type,
 * parameter and culture and return object, so callers must cast.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
#endregion Using Directives

namespace Stoercode.API
{
    /// <summary>
    /// IBreadCrumbConverter
    /// </summary>
    public interface IBreadCrumbConverter
    {
        object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture);
        object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }
}
