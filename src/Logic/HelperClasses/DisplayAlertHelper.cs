/*
 * Runs page dialogs on the UI dispatcher, so callers on any thread can use them. The user's answer
 * comes back through a TaskCompletionSource that is completed inside the dispatched code. If no
 * MainPage exists or an exception occurs, both methods return a neutral value: false or an empty
 * string.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses
{
    public class DisplayAlertHelper : IDisplayAlertHelper
    {
        public async Task<bool> GetCustomDisplayAlert(string title, string message, string buttonYes, string? buttonNo = null)
        {
            // The answer is read from tcs.Task and not from the dispatch call, because only the
            // lambda sees the dialog's result.
            var tcs = new TaskCompletionSource<bool>();

            try
            {
                await Application.Current.Dispatcher.DispatchAsync(async () =>
                {
                    var page = Application.Current.MainPage;
                    if (page != null)
                    {
                        if (buttonNo == null)
                        {
                            await page.DisplayAlert(title, message, buttonYes);
                            // A one-button alert has no choice to report, so closing it counts as
                            // true.
                            tcs.SetResult(true);
                        }
                        else
                        {
                            var accepted = await page.DisplayAlert(title, message, buttonYes, buttonNo);
                            // The answer is true for buttonYes and false for buttonNo.
                            tcs.SetResult(accepted);
                        }
                    }
                    else
                    {
                        tcs.SetResult(false);
                    }
                });

                return await tcs.Task;
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "GetCustomDisplayAlert");
                // A failure, for example a null Application.Current, ends up as false, the same
                // value as a declined dialog.
                return false;
            }
        }
        public async Task<string> GetCustomActionSelection(string title, string buttonCancel, string buttonOptionOne, string buttonOptionTwo)
        {
            var tcs = new TaskCompletionSource<string>();

            try
            {
                await Application.Current.Dispatcher.DispatchAsync(async () =>
                {
                    var page = Application.Current.MainPage;
                    if (page != null)
                    {
                        // There is no destruction button; the result is the text of the tapped
                        // entry, for example buttonOptionTwo.
                        var result = await page.DisplayActionSheet(title, buttonCancel, null, new[] { buttonOptionOne, buttonOptionTwo });
                        tcs.SetResult(result);
                    }
                    else
                    {
                        // An empty string stands for "no page to show the sheet on", the same
                        // value returned on an exception.
                        tcs.SetResult("");
                    }
                });

                return await tcs.Task;
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "GetCustomActionSelection");
                return "";
            }
        }
    }
}
