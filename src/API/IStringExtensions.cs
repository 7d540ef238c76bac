/*
 * Declares one string-to-string mapping, EnumValue, taking a filter.
 */
namespace Stoercode.API
{
  public interface IStringExtensions
  {
    string EnumValue(string filter);
  }
}
