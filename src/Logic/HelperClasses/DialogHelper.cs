/*
 * Shows alerts through IDisplayAlertHelper. When the user picks the custom action button, it runs
 * an action chosen by the State value: opening one of the configured web links, or composing an
 * email to the imprint address. Failures to open a link or an email app are logged and turned into
 * a toast or an alert. The _dialogOpen flag is only stored and returned here; callers decide when
 * to set it.
 */
using Microsoft.Maui.ApplicationModel.Communication;
using Sharpnado.Tasks;
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses
{
    public class DialogHelper : IDialogHelper
    {
        private bool _dialogOpen;
        private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
        private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();

        public bool GetIsDialogOpen()
        {
            return _dialogOpen;
        }

        public void SetIsDialogOpen(bool isDialogOpen)
        {
            _dialogOpen = isDialogOpen;
        }

        public async Task GetDisplayAlert(string title, string message, IDialogHelper.State state, string okOrCancelButton, string? customActionButtonNameOrNull)
        {
            // The alert uses okOrCancelButton as the accept button and the custom name as the
            // cancel button. Pressing the accept button returns true and ends the method. Pressing
            // the custom button returns false and runs the action. A false result from a missing
            // page or a caught error also runs the action.
            if (customActionButtonNameOrNull != null)
            {
                if (await _displayAlertHelper.GetCustomDisplayAlert(title, message, okOrCancelButton, customActionButtonNameOrNull))
                    return;

                switch (state)
                {
                    case IDialogHelper.State.URI_PRICE:
                        await OpenLink(_appConstants.Get_STOERCODE_WEBSITE_LINK_PRICE());
                        break;
                    case IDialogHelper.State.URI_REGISTER:
                        await OpenLink(_appConstants.Get_STOERCODE_WEBSITE_LINK_REGISTER());
                        break;
                    case IDialogHelper.State.RESET_PW:
                        await OpenLink(_appConstants.Get_PASSWORD_RESET_LINK());
                        break;
                    case IDialogHelper.State.EMAIL:
                        await SendEmail(_appConstants.Get_IMPRESSUM_EMAIL_TITLE(), _appConstants.Get_IMPRESSUM_EMAIL_PLACEHOLDER());
                        break;
                    // A State value not listed here only shows the alert and triggers nothing.
                    default:
                        break;
                }
            }
            else
            {
                // Without a custom button this is a one-button alert, and its result is ignored.
                await _displayAlertHelper.GetCustomDisplayAlert(title, message, okOrCancelButton);
            }
        }

        public async Task GetDisplayAlert(string title, string message, IDialogHelper.State state, string? customActionButtonNameOrNull)
        {
            // This overload uses the OK text from the constants as the dismiss button.
            await GetDisplayAlert(title, message, state, _appConstants.Get_BTN_OK(), customActionButtonNameOrNull);
        }

        public async Task OpenLink(string URI)
        {
            try
            {
                // A malformed URI makes the Uri constructor throw. That error lands in the same
                // catch, so it shows the same no-browser toast as a missing browser.
                await Microsoft.Maui.ApplicationModel.Browser.Default.OpenAsync(new Uri(URI));
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "OpenLink");
                // The toast task is started without being awaited, so OpenLink returns before the
                // toast finishes.
                _ = TaskMonitor.Create(_toastService.ShowNoDispose(_appConstants.Get_NO_BROWSER_FOUND()));
            }
        }

        private async Task SendEmail(string subject, string body)
        {
            try
            {
                var recipients = new List<string>(1)
                {
                    _appConstants.Get_IMPRESSUM_EMAIL()
                };

                var message = new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    BodyFormat = EmailBodyFormat.PlainText,
                    To = recipients
                };

                await Microsoft.Maui.ApplicationModel.Communication.Email.Default.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException ex)
            {
                DebugLogger.LogException(ex, "FeatureNotSupportedExceptionSendEmail");

                // This exception comes when no email composer is available. The alert is posted to
                // the main thread and not awaited, so SendEmail returns before the alert is
                // dismissed.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_TITLE(), _appConstants.Get_IMPRESSUM_CANT_OPEN_EMAIL_APP_MESSAGE(), _appConstants.Get_BTN_CANCEL());
                });
            }
            catch (Exception ex)
            {
                // Any other email error is only logged, with no message shown to the user.
                DebugLogger.LogException(ex, "SendEmail");
            }
        }
    }
}
