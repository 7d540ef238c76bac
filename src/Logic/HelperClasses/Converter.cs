/*
 * Parses decimal text written with a comma or a point and rounds it to two places.
 */
using System;
using System.Globalization;
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses;

/// <inheritdoc />
/// <summary>
/// Provides utility methods for converting any object to specific formats, such as double values.
/// </summary>
public class Converter : IConverter
{
    /// <inheritdoc />
    public double AnyToDouble(string data)
    {
        // For example, 3,456 becomes 3.456 and then 3.46.
        return Math.Round(Convert.ToDouble(decimal.Parse(data.Replace(",", "."), CultureInfo.InvariantCulture)), 2);
    }
}
