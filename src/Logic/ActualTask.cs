/*
 * Holds one task's values in static mutable fields that start at zero, empty strings and false;
 * any code can read or overwrite them at any time.
 */
namespace Stoercode.Logic;

public static class ActualTask
{
    public static int WpID = 0;
    public static int ID = 0;
    public static int SortID = 0;
    public static int Optional = 0;
    public static int Report = 0;
    public static string Control = "";
    public static string Title = "";
    public static string Desc = "";
    public static string Hint = "";
    public static string SollWert = "";
    public static string Message = "";
    public static bool LastTask = false;
}
