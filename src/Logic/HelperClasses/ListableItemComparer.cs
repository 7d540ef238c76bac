using System.Globalization;
using Stoercode.Datatypes;

namespace Stoercode.Logic.HelperClasses;

/// <summary>
///     Orders listable items by label, numbers inside the labels by their value.
/// </summary>
public class ListableItemComparer(bool ascending) : IComparer<IListableItem>
{
    public int Compare(IListableItem x, IListableItem y)
    {
        int result = string.Compare(x?.Label, y?.Label, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase | CompareOptions.NumericOrdering);
        return ascending ? result : -result;
    }
}
