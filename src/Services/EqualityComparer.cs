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
    /// <param name="co">the object whose hashcode is retrieved.</param>
    /// <returns>hashcode for object co.</returns>
    public int GetHashCode(IListableItem co)
    {
        return co?.Id.GetHashCode() ?? 0;
    }

    /// <summary>
    ///     Method used to check if two objects are the same.
    /// </summary>
    /// <param name="x1">First object to be tested.</param>
    /// <param name="x2">Second object to be tested.</param>
    /// <returns>Boolean defining whether the objects is the same or not.</returns>
    public bool Equals(IListableItem x1, IListableItem x2)
    {
        return x1.Id == x2.Id;
    }
}
