/*
 * Keeps the fault-report form's bindable state and moves it between the page and the camera and
 * recorder controllers, mostly through MessagingCenter messages keyed by name, sender type and
 * argument type. Construction resolves the services, subscribes to incoming updates, resets every
 * field and then starts the send routine, in that order. The generated change hooks echo edits to
 * the text fields outward. Commands hand photo, recording and send work to the injected services
 * behind a shared IsBusy guard. UnsubscribeAll removes the message subscriptions and must repeat
 * the exact type arguments used when subscribing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Stoercode.API;
using Stoercode.Logic;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.GUI
{
    public partial class CodesPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Field initializers run before the constructor body, so every service is already resolved
        /// when Init uses it; a missing registration therefore surfaces during construction.
        /// </summary>
        readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();
        readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
        readonly ICameraPicture _cameraPicture = ServiceHelper.GetService<ICameraPicture>();
        readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();
        readonly IRecorderPlayer _recorderPlayer = ServiceHelper.GetService<IRecorderPlayer>();
        readonly IDisplayAlertHelper _displayAlertHelper = ServiceHelper.GetService<IDisplayAlertHelper>();
        readonly IConnectivityService _connectivityService = ServiceHelper.GetService<IConnectivityService>();

        /// <summary>
        /// Starts false in the reset and is set to true only right before the feedback is handed to
        /// the camera service for sending.
        /// </summary>
        [ObservableProperty] bool isUnsubscribeSubscriptions;
        [ObservableProperty] bool isNotSending;
        [ObservableProperty] string timeRecorded;
        /// <summary>
        /// The record icon and the three button colors get initial values in the reset, and after
        /// that they change only through recorder controller messages.
        /// </summary>
        [ObservableProperty] string recordIcon;
        [ObservableProperty] string colorRecordButton;
        [ObservableProperty] string colorPlayButton;
        [ObservableProperty] string colorStopButton;
        /// <summary>
        /// Filled from the recorder's SetVoiceRecording message; the reset gives it an empty array
        /// instead of null, so it is never null from construction on.
        /// </summary>
        [ObservableProperty] byte[] voiceRecording;
        [ObservableProperty] bool readOnly0;
        [ObservableProperty] bool readOnly1;
        [ObservableProperty] bool readOnly2;
        [ObservableProperty] bool readOnly3;
        [ObservableProperty] bool readOnly4;
        [ObservableProperty] bool buttonPlayEnabled;
        [ObservableProperty] bool buttonStopEnabled;
        [ObservableProperty] bool buttonRecordEnabled;
        [ObservableProperty] string sendStatus;
        [ObservableProperty] string hersteller;
        [ObservableProperty] string geraeteTypText;
        [ObservableProperty] string modelText;
        [ObservableProperty] string versionText;
        [ObservableProperty] string fehlerCodeText;
        [ObservableProperty] string grundText;
        [ObservableProperty] string bemerkungText;
        [ObservableProperty] Microsoft.Maui.Controls.ImageSource filePath1;
        [ObservableProperty] Microsoft.Maui.Controls.ImageSource filePath2;
        [ObservableProperty] Microsoft.Maui.Controls.ImageSource filePath3;
        [ObservableProperty] Microsoft.Maui.Controls.ImageSource filePath4;
        [ObservableProperty] Microsoft.Maui.Controls.ImageSource filePath5;
        [ObservableProperty] string recordButtonIcon;

        /// <summary>
        /// The store's handler of the form opened last; the next form removes it, so a left form is not kept alive
        /// by the singleton store.
        /// </summary>
        static Action<int, string> _filePathChanged;

        #region Initialize

        public CodesPageViewModel() => Init();

        /// <summary>
        /// Order matters: subscriptions come first, so messages or FilePathChanged events raised
        /// while the services are reset in the next step already reach this view model, and the
        /// reset runs before InitializeRoutine so the send routine starts from cleared fields.
        /// </summary>
        void Init()
        {
            InitializeSubscriptions();
            InitializeParamerters();
            InitializeRoutine();
        }

        void InitializeSubscriptions()
        {
            RecorderPlayerSubscriptions();
            CameraPictureSubscriptions();
        }

        void RecorderPlayerSubscriptions()
        {
#pragma warning disable CA1416 // Validate platform compatibility
            // Each subscription receives only messages whose sender is a RecorderPlayerController
            // and whose argument has exactly the listed type; a message with the same name but
            // another sender or argument type is not delivered here.
            MessagingCenter.Subscribe<RecorderPlayerController, bool>(
                this, "SetButtonRecordEnabled", (sender, data) => { ButtonRecordEnabled = data; });
            MessagingCenter.Subscribe<RecorderPlayerController, bool>(
                this, "SetButtonStopEnabled", (sender, data) => { ButtonStopEnabled = data; });
            MessagingCenter.Subscribe<RecorderPlayerController, bool>(
                this, "SetButtonPlayEnabled", (sender, data) => { ButtonPlayEnabled = data; });
            MessagingCenter.Subscribe<RecorderPlayerController, string>(
                this, "SetColorStopButton", (sender, data) => { ColorStopButton = data; });
            MessagingCenter.Subscribe<RecorderPlayerController, string>(
                this, "SetColorPlayButton", (sender, data) => { ColorPlayButton = data; });
            MessagingCenter.Subscribe<RecorderPlayerController, string>(
                this, "SetColorRecordButton", (sender, data) => { ColorRecordButton = data; });
            MessagingCenter.Subscribe<RecorderPlayerController, string>(
                this, "SetRecordIcon", (sender, data) => { RecordIcon = data; });
            MessagingCenter.Subscribe<RecorderPlayerController, string>(
                this, "SetTimeRecorded", (sender, data) => { TimeRecorded = data; });
#pragma warning restore CA1416 // Validate platform compatibility
        }

        void CameraPictureSubscriptions()
        {
            // The event may be raised off the UI thread, so each update is posted to the main
            // thread before bound properties change. An index outside 1 to 5 matches no case and
            // changes nothing, and the image is always read back from the store's getter for that
            // slot.
            CameraPictureStore.Instance.FilePathChanged -= _filePathChanged;
            CameraPictureStore.Instance.FilePathChanged += _filePathChanged = (int index, string path) =>
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    switch (index)
                    {
                        case 1:
                            // Clearing first forces a change notification: the generated setter
                            // skips a value equal to the current one, so if the store returns the
                            // same ImageSource instance again the bound image would otherwise not
                            // refresh.
                            FilePath1 = null;
                            FilePath1 = CameraPictureStore.Instance.GetImageSource1();
                            break;

                        case 2:
                            FilePath2 = null;
                            FilePath2 = CameraPictureStore.Instance.GetImageSource2();
                            break;

                        case 3:
                            FilePath3 = null;
                            FilePath3 = CameraPictureStore.Instance.GetImageSource3();
                            break;

                        case 4:
                            FilePath4 = null;
                            FilePath4 = CameraPictureStore.Instance.GetImageSource4();
                            break;

                        case 5:
                            FilePath5 = null;
                            FilePath5 = CameraPictureStore.Instance.GetImageSource5();
                            break;
                    }
                });

#pragma warning disable CA1416 // Validate platform compatibility
            MessagingCenter.Subscribe<CameraPictureController, bool>(
                this, "SetReadOnly0", (sender, data) => { ReadOnly0 = data; });
            MessagingCenter.Subscribe<CameraPictureController, bool>(
                this, "SetReadOnly1", (sender, data) => { ReadOnly1 = data; });
            MessagingCenter.Subscribe<CameraPictureController, bool>(
                this, "SetReadOnly2", (sender, data) => { ReadOnly2 = data; });
            MessagingCenter.Subscribe<CameraPictureController, bool>(
                this, "SetReadOnly3", (sender, data) => { ReadOnly3 = data; });
            MessagingCenter.Subscribe<CameraPictureController, bool>(
                this, "SetReadOnly4", (sender, data) => { ReadOnly4 = data; });
            MessagingCenter.Subscribe<CameraPictureController, string>(
                this, "SetHersteller", (sender, data) => { Hersteller = data; });
            MessagingCenter.Subscribe<CameraPictureController, string>(
                this, "SetGeraeteTypText", (sender, data) => { GeraeteTypText = data; });
            MessagingCenter.Subscribe<CameraPictureController, string>(
                this, "SetModelText", (sender, data) => { ModelText = data; });
            MessagingCenter.Subscribe<CameraPictureController, string>(
                this, "SetVersionText", (sender, data) => { VersionText = data; });
            MessagingCenter.Subscribe<CameraPictureController, string>(
                this, "SetFehlerCodeText", (sender, data) => { FehlerCodeText = data; });
#pragma warning restore CA1416 // Validate platform compatibility
            // This recorder subscription is registered next to the camera ones, and UnsubscribeAll
            // removes it under the same RecorderPlayerController sender and byte[] argument types.
            MessagingCenter.Subscribe<RecorderPlayerController, byte[]>(
                this, "SetVoiceRecording", (sender, data) => { VoiceRecording = data; });
        }

        /// <summary>
        /// Assigning the text fields also fires their change hooks, so every reset value that
        /// differs from the old one is broadcast; for example Hersteller going from its initial
        /// null to a new value sends SetHersteller. The recorder starts with play and record
        /// enabled and stop disabled.
        /// </summary>
        void InitializeParamerters()
        {
            IsUnsubscribeSubscriptions = false;
            _cameraPicture.ResetAllImages();
            ResetAllImages();
            IsNotSending = true;
            SendStatus = _appConstants.Get_DATA_TRANSPORT_DURATION_MESSAGE();
            Hersteller = "";
            ReadOnly0 = false;
            GeraeteTypText = "";
            ReadOnly1 = false;
            ModelText = "";
            ReadOnly2 = false;
            VersionText = "";
            ReadOnly3 = false;
            FehlerCodeText = "";
            ReadOnly4 = false;
            GrundText = "";
            BemerkungText = "";
            _recorderPlayer.Delete(Array.Empty<byte>());
            VoiceRecording = Array.Empty<byte>();
            TimeRecorded = _appConstants.Get_RECORDER_TIMER_TIME_INITIAL();
            ButtonPlayEnabled = true;
            ButtonStopEnabled = false;
            ButtonRecordEnabled = true;
            RecordIcon = _appConstants.Get_RECORDER_TIMER_ICON_INITIAL();
            ColorRecordButton = _appConstants.Get_COLOR_STOERCODE_ORANGE();
            ColorPlayButton = _appConstants.Get_COLOR_STOERCODE_ORANGE();
            ColorStopButton = _appConstants.Get_COLOR_STOERCODE_DARK();
            RecordButtonIcon = _appConstants.Get_RECORD_ICON_RECORDING();
        }

        void InitializeRoutine()
        {
            // Sent with this view model as sender and a string payload, so only subscribers
            // registered for a CodesPageViewModel sender with a string argument receive it; the
            // camera service is cleared and prepared right after.
            MessagingCenter.Send(this, "CheckForNotSendMails", "");
            _cameraPicture.ClearContentAndSetInfosToSend();
        }

        #endregion Initialize

        #region Image Commands

        /// <summary>
        /// Shared guard pattern: IsBusy is checked and then set, so a second tap while a command
        /// runs returns at once. The finally block clears the flag even when the service throws,
        /// and exceptions are logged, not rethrown. In these synchronous commands the flag is held
        /// only for the ResolveImage call.
        /// </summary>
        [RelayCommand]
        void Image1()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage1();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Image1");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        void Image2()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage2();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Image2");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        void Image3()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage3();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Image3");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        void Image4()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage4();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Image4");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        void Image5()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                _cameraPicture.ResolveImage5();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Image5");
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion Image Commands

        #region Other Commands

        /// <summary>
        /// Connectivity is checked before the remark, so an offline user sees the offline alert
        /// even with an empty remark. Alerts are posted to the main thread and not awaited, so the
        /// command returns and IsBusy is cleared before the alert shows. IsNotSending goes back to
        /// true in the same synchronous pass, also when an exception is logged.
        /// </summary>
        [RelayCommand]
        void SendCodes()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                IsNotSending = false;

                if (_connectivityService.CheckInternet())
                {
                    // A remark of spaces only, such as "  ", counts as non-empty under
                    // IsNullOrEmpty and is sent; only null or a zero-length remark triggers the
                    // warning.
                    if (!IsBemerkungTextEmpty())
                    {
                        // The flag is raised before SendFeedback is called, so it is already true
                        // when that call starts and stays true even if it throws.
                        IsUnsubscribeSubscriptions = true;
                        _cameraPicture.SendFeedback();
                    }
                    else
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            _rumbleService.RumbleWarning();

                            // WinUI gets its own empty-feedback text; every other platform,
                            // Android included, gets the general one.
                            var message = DeviceInfo.Platform.Equals(DevicePlatform.WinUI) ?
                                _appConstants.Get_EMPTY_FEEDBACK_MESSAGE_UWP() :
                                _appConstants.Get_EMPTY_FEEDBACK_MESSAGE();

                            await _displayAlertHelper.GetCustomDisplayAlert(
                                _appConstants.Get_EMPTY_FEEDBACK_TITLE(), message, _appConstants.Get_BTN_OK(), null);
                        });
                }
                else
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        _rumbleService.RumbleWarning();

                        await _displayAlertHelper.GetCustomDisplayAlert(
                                        _appConstants.Get_YOU_ARE_OFFLINE_TITLE(),
                                        _appConstants.Get_YOU_ARE_OFFLINE_FEEDBACK_MESSAGE(),
                                        _appConstants.Get_BTN_OK(),
                                        null);
                    });
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SendCodes");
            }
            finally
            {
                IsNotSending = true;
                IsBusy = false;
            }
        }

        /// <summary>
        /// IsBusy stays true for the whole await of RecordAsync, so every other IsBusy-guarded
        /// command, Stop and the photo commands included, returns without effect until the returned
        /// task completes.
        /// </summary>
        [RelayCommand]
        async Task Record_ClickedAsync()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                await _recorderPlayer.RecordAsync();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Record_ClickedAsync");
            }
            finally
            {
                IsBusy = false;
            }
        }

        [RelayCommand]
        void Stop_Clicked()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                _recorderPlayer.Stop();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Stop_Clicked");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// As with recording, IsBusy is held until the task from PlayAsync completes, so taps on
        /// other guarded commands are ignored during that time.
        /// </summary>
        [RelayCommand]
        async Task Play_ClickedAsync()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                await _recorderPlayer.PlayAsync();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Play_ClickedAsync");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The toast is awaited before the delete call, so if showing the toast throws, Delete is
        /// skipped and only the exception is logged.
        /// </summary>
        [RelayCommand]
        async Task Delete_ClickedAsync()
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                await _toastService.ShowNoDispose(_appConstants.Get_RECORDING_DELETED());
                _recorderPlayer.Delete(Array.Empty<byte>());
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "Delete_ClickedAsync");
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion Other Commands

        /// <summary>
        /// The generated hooks run only when the value actually changes. Each one sends the new
        /// value with this view model as sender, so this view model's own subscriptions, which
        /// expect a CameraPictureController sender, never receive the echo.
        /// </summary>
        partial void OnHerstellerChanged(string value) => MessagingCenter.Send(this, "SetHersteller", Hersteller);

        partial void OnGeraeteTypTextChanged(string value) => MessagingCenter.Send(this, "SetGeraeteTypText", GeraeteTypText);

        partial void OnModelTextChanged(string value) => MessagingCenter.Send(this, "SetModelText", ModelText);

        partial void OnVersionTextChanged(string value) => MessagingCenter.Send(this, "SetVersionText", VersionText);

        partial void OnFehlerCodeTextChanged(string value) => MessagingCenter.Send(this, "SetFehlerCodeText", FehlerCodeText);

        /// <summary>
        /// GrundText and BemerkungText have no incoming subscription here, so their values only
        /// flow outward through these messages.
        /// </summary>
        partial void OnGrundTextChanged(string value) => MessagingCenter.Send(this, "SetGrundText", GrundText);

        partial void OnBemerkungTextChanged(string value) => MessagingCenter.Send(this, "SetBemerkungText", BemerkungText);

        /// <summary>
        /// Each call must repeat the sender type and argument type used in Subscribe; a call whose
        /// types do not match removes nothing and leaves that subscription active.
        /// </summary>
        public void UnsubscribeAll()
        {
            #pragma warning disable CA1416 // Validate platform compatibility
            MessagingCenter.Unsubscribe<RecorderPlayerController, bool>(this, "SetButtonRecordEnabled");
            MessagingCenter.Unsubscribe<RecorderPlayerController, bool>(this, "SetButtonStopEnabled");
            MessagingCenter.Unsubscribe<RecorderPlayerController, bool>(this, "SetButtonPlayEnabled");
            MessagingCenter.Unsubscribe<RecorderPlayerController, string>(this, "SetColorStopButton");
            MessagingCenter.Unsubscribe<RecorderPlayerController, string>(this, "SetColorPlayButton");
            MessagingCenter.Unsubscribe<RecorderPlayerController, string>(this, "SetColorRecordButton");
            MessagingCenter.Unsubscribe<RecorderPlayerController, string>(this, "SetRecordIcon");
            MessagingCenter.Unsubscribe<RecorderPlayerController, string>(this, "SetTimeRecorded");
            MessagingCenter.Unsubscribe<RecorderPlayerController, byte[]>(this, "SetVoiceRecording");

            MessagingCenter.Unsubscribe<CameraPictureController, bool>(this, "SetReadOnly0");
            MessagingCenter.Unsubscribe<CameraPictureController, bool>(this, "SetReadOnly1");
            MessagingCenter.Unsubscribe<CameraPictureController, bool>(this, "SetReadOnly2");
            MessagingCenter.Unsubscribe<CameraPictureController, bool>(this, "SetReadOnly3");
            MessagingCenter.Unsubscribe<CameraPictureController, bool>(this, "SetReadOnly4");
            MessagingCenter.Unsubscribe<CameraPictureController, string>(this, "SetHersteller");
            MessagingCenter.Unsubscribe<CameraPictureController, string>(this, "SetGeraeteTypText");
            MessagingCenter.Unsubscribe<CameraPictureController, string>(this, "SetModelText");
            MessagingCenter.Unsubscribe<CameraPictureController, string>(this, "SetVersionText");
            MessagingCenter.Unsubscribe<CameraPictureController, string>(this, "SetFehlerCodeText");
            #pragma warning restore CA1416 // Validate platform compatibility
        }

        /// <summary>
        /// Null and a zero-length string count as empty, while whitespace does not; SendCodes sends
        /// only when this returns false.
        /// </summary>
        bool IsBemerkungTextEmpty() => string.IsNullOrEmpty(BemerkungText);

        /// <summary>
        /// Each slot gets an ImageSource built through the implicit string conversion, rather than null.
        /// </summary>
        void ResetAllImages()
        {
            FilePath1 = "";
            FilePath2 = "";
            FilePath3 = "";
            FilePath4 = "";
            FilePath5 = "";
        }
    }
}
