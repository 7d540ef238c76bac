/*
 * Builds a dash-separated breadcrumb for a bound value by walking parent IDs in the local database
 * table up to the root. Convert gets a start ID from the value, collects labels from child to
 * parent, then reverses them so the root comes first.
 */
using System;
using Microsoft.Maui.Controls;
using Stoercode.API;
using System.Collections.Generic;
using System.Globalization;

namespace Stoercode.Logic.HelperClasses;

/// <summary>
/// Converter implementation for generating a breadcrumb-like navigation string
/// based on the parent hierarchy of an EditorCode entry.
/// </summary>
public class BreadCrumbConverter : IValueConverter, IBreadCrumbConverter
{
    /// <summary>
    /// Resolved once, when the converter is created, through the service helper.
    /// </summary>
    private readonly IDatabaseConnection _databaseConnection = ServiceHelper.GetService<IDatabaseConnection>();

    /// <summary>
    /// When set and non-empty, it is added first and so ends up as the last breadcrumb.
    /// </summary>
    public string LabelObject { get; set; }
    /// <summary>
    /// Converts an ParentId into a breadcrumb string using the parent-child structure.
    /// </summary>
    /// <param name="value">The ParentId to start from.</param>
    /// <param name="targetType">Target datatype (unused).</param>
    /// <param name="parameter">Optional parameter (unused).</param>
    /// <param name="culture">Culture info (unused).</param>
    /// <returns>A breadcrumb string of the navigation path.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        try
        {
            List<string> breadcrumbs = [];
            // The value must be an int; any other type throws and falls through to the fallback
            // text.
            int currentId = _databaseConnection.GetLocalTable().GetParentIdErrorCodes((int)value);
            
            if (LabelObject != "" && LabelObject != null)
                breadcrumbs.Add(LabelObject);
            
            // An ID of 0 or less ends the walk. Example: start ID 7 has label B and parent 3, and
            // ID 3 has label A and parent 0; with LabelObject C the list C, B, A becomes A-B-C.
            while (currentId > 0)
            {
                (int parentId, string label) navElement = _databaseConnection.GetLocalTable().GetNavigationElement(currentId);
                currentId = navElement.parentId;
                breadcrumbs.Add(navElement.label);
            }

            breadcrumbs.Reverse();
            return string.Join("-", breadcrumbs.ToArray());
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "BreadCrumbConverter");
            // Any failure yields this fixed text instead of an exception reaching the binding.
            return "Keine Angaben";
        }
    }

    /// <summary>
    /// Back-conversion is not supported.
    /// </summary>
    /// <param name="value">The value to convert back (unused).</param>
    /// <param name="targetType">Target datatype (unused).</param>
    /// <param name="parameter">Optional parameter (unused).</param>
    /// <param name="culture">Culture info (unused).</param>
    /// <exception cref="NotSupportedException">Always thrown.</exception>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
