/*
 * Declares two async dialogs: a yes/no alert returning bool whose no button may be left null, and
 * an action choice returning a string.
 */
using System.Threading.Tasks;

#nullable enable
namespace Stoercode.API
{
    /// <summary>
    /// IDisplayAlertHelper
    /// </summary>
    public interface IDisplayAlertHelper
    {
        Task<bool> GetCustomDisplayAlert(string title, string message, string buttonYes, string? buttonNo = null);
        Task<string> GetCustomActionSelection(string title, string buttonCancel, string buttonOptionOne, string buttonOptionTwo);
    }
}
