/*
 * Drives the login screen: it fills in stored credentials, can start an automatic biometric or
 * credential login when constructed, and handles the manual login button, the password visibility
 * toggle and navigation to the imprint, menu and password reset pages. Every login path ends in
 * StepsAfterSuccessfulLogin or StepsAfterUnsuccessfulLogin. The first re-checks connectivity and
 * the stored login data, then navigates to the update page or the first navigation element. The
 * second picks an error message and dialog through GetLoginErrorMessage. On Android, biometric
 * results arrive as MessagingCenter messages, while on iOS the service result is awaited directly.
 * The fields state, buttonForDialog and falseInputCounter are shared between the error selection
 * and the dialog it shows.
 */
#nullable disable

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Stoercode.API;
using Stoercode.Datatypes;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;
using System;
using System.Threading.Tasks;

using static Stoercode.API.INavigator;

namespace Stoercode.GUI
{
    public partial class LoginPageViewModel : BaseViewModel
    {
        /// <summary>
        /// All services are resolved from ServiceHelper by the field initializers, which run before
        /// the constructor body, so Init and everything it calls can already use them.
        /// </summary>
        private readonly INavigator _navigator = ServiceHelper.GetService<INavigator>();
        private readonly IDialogHelper _dialogHelper = ServiceHelper.GetService<IDialogHelper>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
        private readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
        private readonly ILoadingService _loadingService = ServiceHelper.GetService<ILoadingService>();
        private readonly ISecurityService _securityService = ServiceHelper.GetService<ISecurityService>();
        private readonly IUpdateController _updateController = ServiceHelper.GetService<IUpdateController>();
        private readonly IIOSSaveSpaceHelper _iOSSaveSpaceHelper = ServiceHelper.GetService<IIOSSaveSpaceHelper>();
        private readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
        private readonly IConnectivityService _connectivityService = ServiceHelper.GetService<IConnectivityService>();
        private readonly IBiometricPieAuthenticate _biometricPieAuthenticate = ServiceHelper.GetService<IBiometricPieAuthenticate>();
        private readonly IBiometricAuthenticateService _biometricAuthenticateService = ServiceHelper.GetService<IBiometricAuthenticateService>();

        /// <summary>
        /// Flipped between the strings "visible" and "unvisible" by SetEyeIconToVisibleOrUnvisible;
        /// it starts as "unvisible" to match the masked password.
        /// </summary>
        private string eyeIconState;
        /// <summary>
        /// Set together with state by GetLoginErrorMessage and read by the failure dialog: null for
        /// a plain dialog, otherwise the text of the extra reset-password or register button.
        /// </summary>
        private string buttonForDialog;
        /// <summary>
        /// Counts wrong credential attempts. It is set to 0 only in InitializeParamerters, so it
        /// keeps growing for the life of this view model and drives the escalation in
        /// GetLoginErrorMessage.
        /// </summary>
        private int falseInputCounter;
        private IDialogHelper.State state;

        /// <summary>
        /// The toolkit generates a public notifying property for each field here, such as
        /// IOSSaveSpace from iOSSaveSpace; the code assigns those properties so bound views update.
        /// </summary>
        [ObservableProperty] private double iOSSaveSpace;
        [ObservableProperty] private bool isLoading;
        [ObservableProperty] private string usernameText;
        [ObservableProperty] private string passwordText;
        [ObservableProperty] private bool buttonVisibility;
        [ObservableProperty] private bool runningIndicator;
        [ObservableProperty] private bool fingerPrintDroid;
        [ObservableProperty] private bool hidePassword;
        [ObservableProperty] private bool openEye;
        [ObservableProperty] private bool closedEye;

        public LoginPageViewModel() => Init();

        /// <summary>
        /// Parameters are set before the login routine starts, because the automatic credential
        /// login reads UsernameText and PasswordText that the setup fills in.
        /// </summary>
        private void Init()
        {
            InitializeParamerters();
            InitializeRoutine();
        }

        private void InitializeParamerters()
        {
            // Start state: login button shown, busy indicator off, and password masked with the
            // closed eye showing; from here on the toggle command keeps OpenEye and ClosedEye
            // opposite.
            ButtonVisibility = true;
            RunningIndicator = false;
            HidePassword = true;
            OpenEye = false;
            ClosedEye = true;
            eyeIconState = "unvisible";
            falseInputCounter = 0;

            if (DeviceInfo.Platform.Equals(DevicePlatform.Android))
            {
                FingerPrintDroid = false;
            }

            buttonForDialog = null;
            state = IDialogHelper.State.DEFAULT;

            // A stored value equal to the literal "Placeholder" is treated as absent, so the field
            // stays null instead of showing that text.
            if(!_securityService.GetUsername().Equals("Placeholder"))
            {
                UsernameText = _securityService.GetUsername();
            }

            if(!_securityService.GetPassword().Equals("Placeholder"))
            {
                PasswordText = _securityService.GetPassword();
            }

            CalculateIOSSaveSpace();
        }

        private void SetEyeIconToVisibleOrUnvisible()
        {
            if(eyeIconState.Equals("visible"))
            {
                eyeIconState = "unvisible";
            }
            else
            {
                eyeIconState = "visible";
            }
        }

        private void InitializeRoutine()
        {
            // The automatic login runs only when the stored flag is already true. The flag is then
            // set to true in every case, so a later construction also runs the routine unless the
            // flag is cleared in between.
            if(_securityService.GetComesFromLogOut())
            {
                RunLoginRoutine();
            }

            _securityService.SetComesFromLogOut(true);
        }

        private void RunLoginRoutine()
        {
            // Runs on a thread-pool thread and the task is discarded, so the constructor does not
            // wait for it; methods called from here dispatch their UI work through MainThread
            // where they need it.
            _ = Task.Run(async () =>
            {
                ButtonVisibility = true;
                RunningIndicator = false;

                // The platform string is compared with "iOS" and "Android"; any other platform
                // uses the credential login with the filled-in fields.
                switch(Device.RuntimePlatform)
                {
                    case "iOS":
                        string authType = _biometricAuthenticateService.GetAuthenticationType();

                        // Only an authentication type matching the Touch ID or Face ID app
                        // constants takes the biometric path; any other type falls back to the
                        // stored credentials.
                        if(IsTouchOrFaceIDIOS(authType))
                        {
                            await TouchIDOrFaceIDLoginIOS(authType);
                        }
                        else
                        {
                            LegacyLogin();
                        }
                    break;
                    case "Android":
                        // On newer Android versions the biometric prompt reports its outcome as a
                        // MessagingCenter message instead of a return value.
                        if(_biometricPieAuthenticate.CheckSDKGreater29())
                        {
                            if(_biometricAuthenticateService.FingerprintEnabled())
                            {
                                // Unsubscribing before subscribing keeps a single handler per
                                // message even if the routine runs again, and each handler removes
                                // itself when it fires, so one prompt result triggers one login
                                // step.
                                MessagingCenter.Unsubscribe<object>("BiometricPrompt", "Success");
                                MessagingCenter.Subscribe<object>("BiometricPrompt", "Success", (sender) =>
                                {
                                    MessagingCenter.Unsubscribe<object>("BiometricPrompt", "Success");
                                    StepsAfterSuccessfulLogin();
                                });

                                MessagingCenter.Unsubscribe<object>("BiometricPrompt", "Fail");
                                MessagingCenter.Subscribe<object>("BiometricPrompt", "Fail", (sender) =>
                                {
                                    MessagingCenter.Unsubscribe<object>("BiometricPrompt", "Fail");
                                    StepsAfterUnsuccessfulLogin();
                                });

                                // The prompt is started only after both handlers are registered,
                                // so a result it posts has a listener.
                                _biometricPieAuthenticate.RegisterOrAuthenticate();

                            }
                            else
                            {
                                LegacyLogin();
                            }
                        }
                        else
                        {
                            // On older Android versions FingerPrintDroid is set, the service call
                            // is awaited, and only then are the "Auth" handlers registered. Unlike
                            // the prompt handlers, these do not remove themselves and stay active
                            // until the next run replaces them.
                            if(_biometricAuthenticateService.FingerprintEnabled())
                            {
                                FingerPrintDroid = true;
                                await _biometricAuthenticateService.AuthenticateUserIDWithTouchID();

                                MessagingCenter.Unsubscribe<string>("Auth", "Success");
                                MessagingCenter.Subscribe<string>("Auth", "Success", (sender) =>
                                {
                                    StepsAfterSuccessfulLogin();
                                });

                                MessagingCenter.Unsubscribe<string>("Auth", "Fail");
                                MessagingCenter.Subscribe<string>("Auth", "Fail", (sender) =>
                                {
                                    StepsAfterUnsuccessfulLogin();
                                });
                            }
                            else
                            {
                                FingerPrintDroid = false;
                                LegacyLogin();
                            }
                        }
                    break;
                    default:
                        LegacyLogin();
                    break;
                }
            });
        }

        private bool IsTouchOrFaceIDIOS(string authType)
        {
            return authType.Equals(_appConstants.Get_LOGIN_IOS_TOUCH_ID()) || authType.Equals(_appConstants.Get_LOGIN_IOS_FACE_ID());
        }

        /// <summary>
        /// Continues only when the biometric check returns true and authType is exactly "TouchId"
        /// or "FaceId", compared as literals rather than through the app constants. A false result
        /// ends the iOS routine with no dialog and no credential fallback.
        /// </summary>
        private async Task TouchIDOrFaceIDLoginIOS(string authType)
        {
            if(await _biometricAuthenticateService.AuthenticateUserIDWithTouchID())
            {
                if(authType.Equals("TouchId"))
                {
                    StepsAfterSuccessfulLogin();
                }
                else if(authType.Equals("FaceId"))
                {
                    StepsAfterSuccessfulLogin();
                }
            }
        }

        private void StepsAfterSuccessfulLogin()
        {
            // Dispatched to the main thread because the callers include the background routine and
            // MessagingCenter handlers. Reaching this point does not finish the login: it
            // authenticates again through the parameterless TryAuthenticationThroughLoginData
            // before navigating.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if(_connectivityService.CheckInternet() && _securityService.TryAuthenticationThroughLoginData())
                    {
                        // The loading overlay returned by Show is disposed asynchronously when the
                        // block ends, even if navigation throws; the catch below then logs the
                        // exception.
                        await using(await _loadingService.Show("Login..."))
                        {
                            bool updatesAvailable = CheckForUpdates();
                            IsLoading = false;

                            if (updatesAvailable)
                            {
                                await _navigator.NavigateToAsync(NavigatableViewModel.Update, true);
                            }
                            else
                            {
                                // Without pending updates, the app opens the navigation element
                                // with Id 0.
                                await _navigator.NavigateToAsync(NavigatableViewModel.NavigationElement, new NavigationElement { Id = 0 }, true);
                            }
                        }
                    }
                    else
                    {
                        // Connectivity is checked again here. When offline,
                        // "StartAppInOfflineMode" is sent with this view model as sender; when
                        // online, the stored login data was rejected and the failure path runs.
                        if(!_connectivityService.CheckInternet())
                        {
                            MessagingCenter.Send(this, "StartAppInOfflineMode");
                        }
                        else
                        {
                            StepsAfterUnsuccessfulLogin();
                        }
                    }
                }
                catch (Exception e)
                {
                    DebugLogger.LogException(e, nameof(StepsAfterSuccessfulLogin));
                }
            });
        }

        private void LegacyLogin()
        {
            // Resets the button and indicator before the attempt, so the UI is idle whichever
            // branch follows. This can run on the background routine's thread, and the
            // authentication call here is synchronous.
            SetParameterAfterFailedLogin();

            try
            {
                if (_securityService.TryAuthenticationThroughLoginData(UsernameText, PasswordText))
                {
                    StepsAfterSuccessfulLogin();
                }
                else
                {
                    StepsAfterUnsuccessfulLogin();
                }
            }
            catch (NoServerResponseException e)
            {
                DebugLogger.LogException(e, nameof(LegacyLogin));

                // A missing server response gets its own no-connection alert instead of the
                // wrong-credentials escalation, so falseInputCounter is not advanced.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    IsLoading = false;
                    _rumbleService.RumbleError();
                    await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_LOGIN_ERROR_NO_CONNECTION_TITLE(), _appConstants.Get_LOGIN_ERROR_NO_CONNECTION_MESSAGE(),
                                     _appConstants.Get_BTN_OK(), null);
                });
                
                SetParameterAfterFailedLogin();
            }
            catch (Exception e)
            {
                // Any other exception is only logged, and IsLoading keeps its current value.
                DebugLogger.LogException(e, nameof(LegacyLogin));
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is (online and updates available) or version
        /// update rolled out. For example, offline with a rolled-out version update gives true, and
        /// online with neither gives false.
        /// </summary>
        private bool CheckForUpdates() => _connectivityService.CheckInternet() && _updateController.AreUpdatesAvailable() ||
                                          _updateController.IsVersionUpdateRolledOut();

        private void StepsAfterUnsuccessfulLogin()
        {
            // The message is chosen before dispatching because GetLoginErrorMessage updates state,
            // buttonForDialog and falseInputCounter. The dialog callback reads state and
            // buttonForDialog when it runs, so it normally shows the button chosen for this
            // message.
            string errorMessage = GetLoginErrorMessage(); 
            
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                IsLoading = false;
                _rumbleService.RumbleError();

                await _dialogHelper.GetDisplayAlert(_appConstants.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_TITLE(),
                                                      errorMessage, state, buttonForDialog);
                
            });

            SetParameterAfterFailedLogin();
        }

        /// <summary>
        /// Escalates by falseInputCounter, and each authentication check calls the security service
        /// again. Trace from 0 with filled fields that fail: the first and second failures give the
        /// wrong-input message and raise the counter to 1 and 2. The third gives the reset-password
        /// dialog and raises it to 3. From the fourth on no rule matches, so the register dialog
        /// shows and the counter stays at 3.
        /// </summary>
        private string GetLoginErrorMessage()
        {
            // A null or empty username or password is checked first and does not count as a wrong
            // attempt.
            if (IsNullOrEmpty())
            {
                state = IDialogHelper.State.DEFAULT;
                buttonForDialog = null;

                return _appConstants.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_EMPTY_INPUT_MESSAGE();
            }

            if (!IsNullOrEmpty() && IsCantAuthenticateWithLoginData() && IsLessThanThreeTimesWrongInput())
            {
                state = IDialogHelper.State.DEFAULT;
                buttonForDialog = null;
                falseInputCounter++;

                return _appConstants.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_MESSAGE();
            }

            if (IsCantAuthenticateWithLoginData() && IsThreeTimesWrong())
            {
                state = IDialogHelper.State.RESET_PW;
                buttonForDialog = _appConstants.Get_BTN_RESET_PASSWORD();
                falseInputCounter++;

                return _appConstants.Get_LOGIN_ERROR_WRONG_USER_OR_PASSWORD_WRONG_INPUT_THREE_TIMES_MESSAGE();
            }

            // Also reached when the check with stored login data succeeds, since every rule after
            // the first needs that check to fail.
            state = IDialogHelper.State.URI_REGISTER;
            buttonForDialog = _appConstants.Get_BTN_REGISTER();

            return _appConstants.Get_LOGIN_ERROR_NO_ACCOUNT();

        }

        private bool IsCantAuthenticateWithLoginData()
        {
            return !_securityService.TryAuthenticationThroughLoginData();
        }

        private bool IsNullOrEmpty()
        {
            return IsNullPwOrName() || IsEmptyPwOrName();
        }

        private bool IsEmptyPwOrName()
        {
            // Only exactly empty strings count, so a value made only of spaces passes as filled
            // in.
            return UsernameText == "" || PasswordText == "";
        }

        private bool IsNullPwOrName()
        {
            return UsernameText == null || PasswordText == null;
        }

        private bool IsLessThanThreeTimesWrongInput()
        {
            // Counter values 0 and 1 give the plain wrong-input message; value 2, the third
            // failure, is matched by IsThreeTimesWrong instead.
            return falseInputCounter < 2;
        }

        private bool IsThreeTimesWrong()
        {
            return falseInputCounter == 2;
        }

        private void SetParameterAfterFailedLogin()
        {
            ButtonVisibility = true;
            RunningIndicator = false;
        }

        private void CalculateIOSSaveSpace() => IOSSaveSpace = _iOSSaveSpaceHelper.CalculateIOSSaveSpace(false);

        /// <summary>
        /// Generated as GetLoginCommand. IsBusy blocks re-entry only while this method runs:
        /// LegacyLogin is synchronous up to the authentication call, but its dialogs and navigation
        /// run through MainThread callbacks that can still be running after IsBusy is cleared.
        /// </summary>
        [RelayCommand]
        private void GetLogin()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                // When offline, no credentials are checked; the user only gets a warning vibration
                // and an alert.
                if(_connectivityService.CheckInternet())
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        IsLoading = true;
                    });

                    LegacyLogin();
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        _rumbleService.RumbleWarning();
                        await _displayAlertHelper.GetCustomDisplayAlert(_appConstants.Get_YOU_ARE_OFFLINE_TITLE(), _appConstants.Get_YOU_ARE_OFFLINE_LOGIN_MESSAGE(),
                                            _appConstants.Get_BTN_OK(), null);
                    });
                }
            }
            catch (Exception e)
            {
                DebugLogger.LogException(e, nameof(GetLogin));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The navigation commands share the IsBusy guard, so a second tap while a navigation is
        /// awaited is ignored. Under the toolkit's naming, a trailing Async is dropped from command
        /// names, giving for example GetEinstellungenCommand.
        /// </summary>
        [RelayCommand]
        private async Task GetImpressum()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                await _navigator.NavigateToAsync(NavigatableViewModel.Imprint);
            }
            catch (Exception e)
            {
                DebugLogger.LogException(e, nameof(GetImpressum));
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        private async Task GetEinstellungenAsync()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                await _navigator.NavigateToAsync(NavigatableViewModel.Menu);
            }
            catch (Exception e)
            {
                DebugLogger.LogException(e, nameof(GetEinstellungenAsync));
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        private async Task GetPasswordRecoveryAsync()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                await _navigator.NavigateToAsync(NavigatableViewModel.ResetPassword);
            }
            catch (Exception e)
            {
                DebugLogger.LogException(e, nameof(GetPasswordRecoveryAsync));
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        private void GetMakePasswordVisibleInvisible()
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;

                // Flipping all three flags keeps HidePassword equal to ClosedEye and OpenEye
                // opposite to both, since they start as true, true and false.
                HidePassword = !HidePassword;
                OpenEye = !OpenEye;
                ClosedEye = !ClosedEye;

                // The string state flips together with the flags, so after an odd number of
                // toggles it reads "visible".
                SetEyeIconToVisibleOrUnvisible();
            }
            catch (Exception e)
            {
                DebugLogger.LogException(e, nameof(GetMakePasswordVisibleInvisible));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
