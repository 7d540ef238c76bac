/*
 * Declares an empty AppSettings class that has no members or behavior.
 */
namespace Stoercode.Logic;

public class AppSettings
{
}
