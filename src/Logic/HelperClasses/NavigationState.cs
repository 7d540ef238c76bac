/*
 * Holds a single flag telling whether the Wartungsplan view is open.
 */
namespace Stoercode.Logic.HelperClasses;

public class NavigationState : INavigationState
{
    public bool IsWartungsplanOpen { get; set; }
}
