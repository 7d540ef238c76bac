/*
 * Runs a password-reset screen: the user enters an e-mail address, and the reset command checks
 * connectivity and that the input is non-empty. It then posts the address with a token as JSON and
 * shows a success or failure prompt based on the reply's "error" flag. Every service is resolved
 * from a service locator when the instance's fields initialize, and each instance builds its own
 * HttpClient. Control flows from ResetPasswordAsync to RunResetPasswordRoutineAsync, then
 * SendCallToBackendAsync, then PostToServerAsync, and IsBusy blocks overlapping runs. On success
 * the stored password is deleted and the app returns to the login page.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Net.Http.Headers;
using Stoercode.API;
using System.Text.Json.Serialization;
using Stoercode.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Stoercode.GUI
{
    public partial class ResetPasswordPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Created in the constructor with a two-minute timeout and a JSON Accept header, and
        /// reused for every reset request from this instance.
        /// </summary>
        private readonly HttpClient _client;
        private readonly INavigator _navigator = Logic.HelperClasses.ServiceHelper.GetService<INavigator>();
        private readonly IAppConstants _appConstants = Logic.HelperClasses.ServiceHelper.GetService<IAppConstants>();
        private readonly IToastService _toastService = Logic.HelperClasses.ServiceHelper.GetService<IToastService>();
        private readonly IRumbleService _rumbleService = Logic.HelperClasses.ServiceHelper.GetService<IRumbleService>();
        private readonly ILoadingService _loadingService = Logic.HelperClasses.ServiceHelper.GetService<ILoadingService>();
        private readonly ISecurityService _securityService = Logic.HelperClasses.ServiceHelper.GetService<ISecurityService>();
        private readonly IDisplayAlertHelper _displayAlertHelper = Logic.HelperClasses.ServiceHelper.GetService<IDisplayAlertHelper>();
        private readonly IConnectivityService _connectivityService = Logic.HelperClasses.ServiceHelper.GetService<IConnectivityService>();

        /// <summary>
        /// Fixed to false so the shared page chrome hides search, menu and badge on this screen.
        /// </summary>
        public bool SearchButtonVisibility => false;
        public bool MenuButtonVisibility => false;
        public bool BadgeVisibility => false;
        
        [ObservableProperty]
        bool isLoading;
        [ObservableProperty] string eMailText;
        [ObservableProperty] bool runningIndicator;
        [ObservableProperty] bool showWrongAccountDataPrompt;
        [ObservableProperty] bool showRightAccountDataPrompt;
         
        /// <summary>
        /// Init resets the running indicator and both prompts so the page starts with neither
        /// message shown.
        /// </summary>
        public ResetPasswordPageViewModel()
        {
            _client = new HttpClient()
            {
                Timeout = TimeSpan.FromMinutes(2)
            };
            _client.DefaultRequestHeaders.Add("Accept", "Application/json");
            Init();
        }

        void Init()
        {
            InitializeParamerters();
        }

        void InitializeParamerters()
        {
            RunningIndicator = false;
            ResetAccountDataPrompts();
        }

        [RelayCommand]
        async Task ResetPasswordAsync()
        {
            // A second tap while a run is in progress is ignored, not queued.
            if (IsBusy)
                return;
            try
            {
                IsBusy = true;
                if (_connectivityService.CheckInternet())
                {
                    // The async lambda is awaited, so IsBusy stays true until the whole reset
                    // routine, including the backend call, has finished.
                    await MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        IsLoading = true;
                        // Clears any prompt left over from an earlier attempt before the new
                        // result arrives.
                        ResetAccountDataPrompts();
                        await RunResetPasswordRoutineAsync();
                    });
                }
                else
                {
                    // Fire-and-forget, so IsBusy is cleared in finally before the offline alert is
                    // dismissed.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        _rumbleService.RumbleWarning();
                        await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_YOU_ARE_OFFLINE_TITLE(), _appConstants.Get_YOU_ARE_OFFLINE_LOGIN_MESSAGE(), _appConstants.Get_BTN_OK(), null);
                    });
                }
            }
            catch (Exception ex) { Logic.HelperClasses.DebugLogger.LogException(ex, "ResetPassword"); }
            finally { IsBusy = false; }
        }
        
        async Task RunResetPasswordRoutineAsync()
        {
            // Both null and "" count as empty and lead to the toast instead of a request.
            if (EMailText != null && EMailText != "")
            {
                // The loading overlay is disposed when this block ends, right after the backend
                // call returns.
                await using var __ = await _loadingService.Show("Sende...");
                await SendCallToBackendAsync();
            }

            else
                await _toastService.ShowNoDispose(_appConstants.Get_E_MAIL_TO_RESET_EMPTY());

            // Runs on both branches, because SendCallToBackendAsync catches its own exceptions and
            // always returns here.
            IsLoading = false;
        }

        async Task SendCallToBackendAsync()
        {
            try
            {
                List<KeyValuePair<string, string>> postData = new()
                {
                    new KeyValuePair<string, string>("email", EMailText),
                };

                using HttpResponseMessage response = await PostToServerAsync(postData);
                using JsonDocument jsonObject = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
                // A reply that is not an object, or has no "error" property, changes neither
                // prompt and leaves the screen unchanged.
                if (jsonObject.RootElement.ValueKind is JsonValueKind.Object)
                    if (jsonObject.RootElement.TryGetProperty("error", out JsonElement error))
                    {
                        // GetBoolean throws if "error" is not true or false, and the catch below
                        // then shows the no-connection alert.
                        if (error.GetBoolean())
                        {
                            _rumbleService.RumbleError();
                            StepsAfterUnsuccessfulPasswordReset();
                        }
                        else
                        {
                            _rumbleService.RumbleSuccess();
                            await StepsAfterSuccessfulPasswordResetAsync();
                        }
                    }
            }
            catch (Exception e)
            {
                // Any failure here, including a body that is not valid JSON, ends in the same
                // no-connection alert.
                Logic.HelperClasses.DebugLogger.LogException(e, "SendCallToBackendAsync");
                await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_LOGIN_ERROR_NO_CONNECTION_TITLE(), _appConstants.Get_LOGIN_ERROR_NO_CONNECTION_MESSAGE(), _appConstants.Get_BTN_OK(), null);
            }
        }

        async Task<HttpResponseMessage> PostToServerAsync(List<KeyValuePair<string, string>> postData)
        {
            try
            {
                // Adds to the caller's list, so after this call postData holds both "email" and
                // "token".
                postData.Add(new KeyValuePair<string, string>("token", @"<API_TOKEN>"));
                // Turns the pairs into a dictionary so that each key becomes one field of a single
                // JSON object. This works because "email" and "token" are distinct keys.
                var content = new StringContent(JsonService.Serialize(postData.ToDictionary(kvp => kvp.Key, kvp => kvp.Value)), Encoding.UTF8, "application/json");

                return await _client.PostAsync(_appConstants.Get_PASSWORD_RESET_LINK() ?? "", content);
            }
            catch (Exception e)
            {
                Logic.HelperClasses.DebugLogger.LogException(e, "PostToServer");
                // Returned instead of rethrowing so the caller still gets a response to read.
                // Parsing that response's body then fails into the caller's catch.
                return new HttpResponseMessage(HttpStatusCode.InternalServerError);
            }
        }

        async Task StepsAfterSuccessfulPasswordResetAsync()
        {
            ShowWrongAccountDataPrompt = false;
            ShowRightAccountDataPrompt = true;
            // Keeps the success prompt on screen for three seconds before the page is left.
            await Task.Delay(3000);
            // Clears the stored password so the login page does not reuse the old one.
            _securityService.DeletePassword();
            await _navigator.NavigateToAsync(INavigator.NavigatableViewModel.Login, false);
        }

        void StepsAfterUnsuccessfulPasswordReset()
        {
            ShowWrongAccountDataPrompt = true;
            ShowRightAccountDataPrompt = false;
        }

        void ResetAccountDataPrompts()
        {
            ShowWrongAccountDataPrompt = false;
            ShowRightAccountDataPrompt = false;
        }
    }
}
