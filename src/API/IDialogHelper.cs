/*
 * Declares dialog handling: an open-dialog flag with a getter and setter, two GetDisplayAlert
 * overloads whose behaviour is chosen by a State value, and opening a link.
 */
#region Using Directives

using System.Threading.Tasks;
#endregion

namespace Stoercode.API
{
    /// <summary>
    /// IDialogHelper
    /// </summary>
    public interface IDialogHelper
    {
        public enum State
        {
            URI_PRICE,
            URI_REGISTER,
            EMAIL,
            RESET_PW,
            DEFAULT,
        }

        bool GetIsDialogOpen();

        void SetIsDialogOpen(bool isDialogOpen);

        Task GetDisplayAlert(string title, string message, State state, string okOrCancelButton, string customActionButtonNameOrNull);

        /// <summary>
        /// With four arguments, for example (title, message, State.EMAIL, "Send"), this overload is
        /// chosen, because the other one needs five; "Send" then becomes the custom button.
        /// </summary>
        Task GetDisplayAlert(string title, string message, State state = State.DEFAULT, string customActionButtonNameOrNull = null);

        Task OpenLink(string URI);

    }
}
