namespace Stoercode.GUI;

/// <summary>
///     List view of the app's pages.
/// </summary>
public class AdvancedListView : ListView
{
}
