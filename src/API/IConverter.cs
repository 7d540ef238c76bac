/*
 * Declares one conversion from a string to a double.
 */
namespace Stoercode.API
{
    /// <summary>
    /// IConverter
    /// </summary>
    public interface IConverter
    {
        double AnyToDouble(string data);
    }
}
