/*
 * Declares one read-write flag, IsWartungsplanOpen.
 */
namespace Stoercode.Logic.HelperClasses
{
  public interface INavigationState
  {
    bool IsWartungsplanOpen { get; set; }
  }
}
