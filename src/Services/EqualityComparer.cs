using Stoercode.Datatypes;

namespace Stoercode.Services;

/// <summary>
///     Methods used for comparing and getting information about ListableItem[]s.
/// </summary>
/// <remarks> Used for removing duplicates from lists. </remarks>
public class EqualityComparer : IEqualityComparer<IListableItem>
{
    /// <summary>
    ///     Method used to get the hashcode for a given object.
    /// </summary>
    /// <param name="obj">the object whose hashcode is retrieved.</param>
    /// <returns>hashcode for object obj.</returns>
    public int GetHashCode(IListableItem obj)
    {
        return obj?.Id.GetHashCode() ?? 0;
    }

    /// <summary>
    ///     Method used to check if two objects are the same.
    /// </summary>
    /// <param name="x">First object to be tested.</param>
    /// <param name="y">Second object to be tested.</param>
    /// <returns>Boolean defining whether the objects is the same or not.</returns>
    public bool Equals(IListableItem x, IListableItem y)
    {
        return x.Id == y.Id;
    }
}
