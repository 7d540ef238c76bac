/*
 * Drives a record, play, stop and delete cycle for a single voice clip, handing audio capture and
 * playback to an IRecorder service. Every UI change is sent from this instance as a
 * MessagingCenter message: button enabled states and colours, the icon, the elapsed time and the
 * finished clip. Recording and playback each run a one-second Device timer over
 * _timeCounterInSeconds. The timer counts up while recording and back down while playing.
 * _savedTimeRecorded keeps the last recording length so the display can be restored after
 * playback. Microphone or media permission is checked, and requested with toast notices if
 * missing, before either process starts.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Logic
{
    public class RecorderPlayerController : IRecorderPlayer
    {
        //Variables
        private bool _userPressedStop;
        /// <summary>
        /// True while playback runs, so Stop resets the icon instead of saving a recording length.
        /// </summary>
        private bool _userPressedPlay;
        /// <summary>
        /// Elapsed seconds, counted up during recording and down during playback; playback starts
        /// from whatever value the last recording left here.
        /// </summary>
        private int _timeCounterInSeconds;
        /// <summary>
        /// Length in seconds of the last recording, used to restore the counter and display when
        /// playback ends.
        /// </summary>
        private int _savedTimeRecorded;
        /// <summary>
        /// Current clip; Init sets it to an empty array, so GetRecording and the content comparison
        /// never start from null.
        /// </summary>
        private byte[] _voiceAsByte;
        private string _timeRecorded;

        //Services
        private readonly IRecorder _soundService = ServiceHelper.GetService<IRecorder>();
        private readonly IToastService _toastService = ServiceHelper.GetService<IToastService>();
        private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();

        public RecorderPlayerController()
        {
            Init();
        }

        #region Init
        private void Init()
        {
            InitializeParamerters();
        }

        private void InitializeParamerters()
        {
            _voiceAsByte = Array.Empty<byte>();
        }
        #endregion

        #region Just Getter
        public byte[] GetRecording()
        {
            // Returns the stored clip, or an empty array when no clip is held.
            if (_voiceAsByte.Length != 0)
                return _voiceAsByte;

            return Array.Empty<byte>();
        }
        #endregion

        #region Record
        public async Task RecordAsync()
        {
            try
            {
                // The work is queued onto the main thread, so the returned task completes once it
                // is queued, before the permission check or the start of recording.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    if (await Permissions.CheckStatusAsync<Permissions.Microphone>() == PermissionStatus.Granted)
                    {
                        SetParameterBeforeRecording();

                        StartRecordingProcess();
                    }
                    else
                    {
                        // When microphone permission is missing, a toast announces the request and
                        // then the system prompt runs; recording starts only if permission is
                        // granted, otherwise a denial toast is shown.
                        await _toastService.ShowNoDispose(_appConstants.Get_PERMISSION_MICROPHONE_ASK());
                        if (await Permissions.RequestAsync<Permissions.Microphone>() == PermissionStatus.Granted)
                        {
                            await _toastService.ShowNoDispose(_appConstants.Get_PERMISSION_MICROPHONE_ALLOWED());
                            SetParameterBeforeRecording();
                            StartRecordingProcess();
                        }
                        else
                            await _toastService.ShowNoDispose(_appConstants.Get_PERMISSION_MICROPHONE_DENIED());
                    }
                });
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, nameof(RecordAsync));
            }
        }

        public void Stop()
        {
            try
            {
                // Set first so that the recording timer's next tick sees the stop and ends itself.
                _userPressedStop = true;
                byte[] audioFile = _soundService.StopRecording();

                // When stopping playback, the icon is reset and the play flag cleared, and the
                // saved recording length is left untouched.
                if (_userPressedPlay)
                {
                    MessagingCenter.Send(this, "SetRecordIcon", _appConstants.Get_RECORDER_TIMER_ICON_INITIAL());
                    _userPressedPlay = false;
                }
                else
                {
                    // Blocks the calling thread for one second, then copies the counter into
                    // _savedTimeRecorded as the recording length.
                    Task.Delay(1000).Wait();
                    _savedTimeRecorded = _timeCounterInSeconds;
                }

                // Runs in both branches, so the buttons are re-enabled even after stopping
                // playback; the returned bytes are kept only if they are non-empty and differ from
                // the stored clip.
                StoreRecording(audioFile);
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, nameof(Stop));
            }
        }

        private void SetParameterBeforeRecording()
        {
            // While recording, only stop is enabled; stop gets the orange colour, record and play
            // the dark one.
            SetParameterForControl(false, false, true, _appConstants.Get_COLOR_STOERCODE_DARK(), _appConstants.Get_COLOR_STOERCODE_DARK(), _appConstants.Get_COLOR_STOERCODE_ORANGE());

            MessagingCenter.Send(this, "SetRecordIcon", _appConstants.Get_RECORDER_TIMER_ICON_RECORDING());
            MessagingCenter.Send(this, "SetTimeRecorded",_appConstants.Get_RECORDER_TIMER_TIME_INITIAL());

            // The counter and stop flag are reset before the timer starts, so each recording
            // counts from zero.
            _timeCounterInSeconds = 0;
            _userPressedStop = false;
        }

        /// <summary>
        /// Sends one enabled/colour message pair per button, for record, play and stop in that
        /// order.
        /// </summary>
        private void SetParameterForControl(bool record, bool play, bool stop, string colorRecord, string colorPlay, string colorStop)
        {
            MessagingCenter.Send(this, "SetButtonRecordEnabled", record);
            MessagingCenter.Send(this, "SetColorRecordButton", colorRecord);

            MessagingCenter.Send(this, "SetButtonPlayEnabled", play);
            MessagingCenter.Send(this, "SetColorPlayButton", colorPlay);

            MessagingCenter.Send(this, "SetButtonStopEnabled", stop);
            MessagingCenter.Send(this, "SetColorStopButton", colorStop);
        }

        private void StartRecordingProcess()
        {
            try
            {
                _soundService.StartRecording();

                // Returning true from the callback keeps the one-second timer running; returning
                // false ends it.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    _timeCounterInSeconds++;

                    if (IsRecordingOngoing())
                    {
                        _timeRecorded = TimeSpan.FromSeconds(_timeCounterInSeconds).ToString(_appConstants.Get_RECORDER_TIMER_TIME_FORMAT());
                        MessagingCenter.Send(this, "SetTimeRecorded", _timeRecorded);
                        return true;
                    }
                    else
                    {
                        // Covers reaching the maximum without a stop press. With a maximum of 60,
                        // the tick that makes the counter 60 rolls it back to 59, saves 59 and
                        // calls Stop. Stop then saves the counter again after its one-second wait.
                        if (!_userPressedStop)
                        {
                            _timeCounterInSeconds--;
                            _savedTimeRecorded = _timeCounterInSeconds;
                            Stop();
                        }
                        return false;
                    }
                });
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, nameof(StartRecordingProcess));
            }
        }

        private bool IsRecordingOngoing()
        {
            // Recording continues until stop is pressed or the counter exactly equals the maximum
            // recording time.
            return !_userPressedStop && !(_timeCounterInSeconds == _appConstants.Get_MAX_RECORDING_TIME());
        }

        private void StoreRecording(byte[] audioFile)
        {
            // The clip and its two messages are sent only for new content, but the icon and button
            // reset below always happen.
            if (IsAudioFilePresentAndNotSameAsBefore(audioFile))
            {
                _voiceAsByte = audioFile;

                MessagingCenter.Send(this, "SetVoiceMail", _voiceAsByte);
                MessagingCenter.Send(this, "SetVoiceRecording", _voiceAsByte);
            }

            MessagingCenter.Send(this, "SetRecordIcon", _appConstants.Get_RECORDER_TIMER_ICON_INITIAL());

            SetParameterForControl(true, true, false, _appConstants.Get_COLOR_STOERCODE_ORANGE(), _appConstants.Get_COLOR_STOERCODE_ORANGE(), _appConstants.Get_COLOR_STOERCODE_DARK());
        }

        private bool IsAudioFilePresentAndNotSameAsBefore(byte[] audioFile)
        {
            // Compares contents element by element, so an identical clip returned again does not
            // resend the voice messages.
            return audioFile.Length != 0 && !(_voiceAsByte.SequenceEqual(audioFile));
        }
        #endregion

        #region Play

        public async Task PlayAsync()
        {
            try
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Same ask, request and toast flow as recording, applied to media permission.
                    if (await Permissions.CheckStatusAsync<Permissions.Media>() != PermissionStatus.Granted)
                    {
                        await _toastService.ShowNoDispose(_appConstants.Get_PERMISSION_MEDIA_ASK());
                        if (await Permissions.RequestAsync<Permissions.Media>() == PermissionStatus.Granted)
                        {
                            await _toastService.ShowNoDispose(_appConstants.Get_PERMISSION_MEDIA_ALLOWED());
                            SetParameterBeforePlaying();
                            StartPlayingAndTimer();
                        }
                        else
                            await _toastService.ShowNoDispose(_appConstants.Get_PERMISSION_MEDIA_DENIED());
                    }
                    else
                    {
                        SetParameterBeforePlaying();
                        StartPlayingAndTimer();
                    }
                });
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, nameof(PlayAsync));
            }
        }

        private void SetParameterBeforePlaying()
        {
            SetParameterForControl(false, false, true, _appConstants.Get_COLOR_STOERCODE_DARK(), _appConstants.Get_COLOR_STOERCODE_DARK(), _appConstants.Get_COLOR_STOERCODE_ORANGE());

            // Clearing the stop flag keeps an earlier stop from ending playback on its first tick.
            _userPressedStop = false;
            _userPressedPlay = true;

            MessagingCenter.Send(this, "SetRecordIcon", _appConstants.Get_RECORDER_TIMER_ICON_PLAYING());
        }

        private void StartPlayingAndTimer()
        {
            try
            {
                _soundService.PlayRecording(_voiceAsByte);

                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    // Counts down from the recording length. Starting at 5, the ticks show 4, 3,
                    // 2, 1 and 0, and the tick that reaches -1 ends playback.
                    _timeCounterInSeconds--;

                    if (IsPlaybackOngoing())
                    {
                        _timeRecorded = TimeSpan.FromSeconds(_timeCounterInSeconds).ToString(_appConstants.Get_RECORDER_TIMER_TIME_FORMAT());
                        MessagingCenter.Send(this, "SetTimeRecorded", _timeRecorded);
                        return true;
                    }
                    else
                    {
                        // When playback ends, either at -1 or by a stop press, the counter and
                        // display are restored to _savedTimeRecorded. A later playback then counts
                        // down from the full length again.
                        _timeCounterInSeconds++;
                        _timeRecorded = TimeSpan.FromSeconds(_savedTimeRecorded).ToString(_appConstants.Get_RECORDER_TIMER_TIME_FORMAT());
                        _timeCounterInSeconds = _savedTimeRecorded;

                        _userPressedStop = true;
                        MessagingCenter.Send(this, "SetTimeRecorded", _timeRecorded);
                        MessagingCenter.Send(this, "SetRecordIcon", _appConstants.Get_RECORDER_TIMER_ICON_INITIAL());

                        // Returns to the same button state as after recording: record and play
                        // enabled in orange, stop disabled in dark.
                        SetParameterForControl(true, true, false, _appConstants.Get_COLOR_STOERCODE_ORANGE(), _appConstants.Get_COLOR_STOERCODE_ORANGE(), _appConstants.Get_COLOR_STOERCODE_DARK());
                        return false;
                    }
                });
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, nameof(StartPlayingAndTimer));
            }
        }

        private bool IsPlaybackOngoing()
        {
            // Zero still counts as ongoing, so the display reaches 0 before playback ends.
            return !_userPressedStop && _timeCounterInSeconds > -1;
        }
        #endregion

        #region Delete
        public void Delete(byte[] audioFile)
        {
            try
            {
                // Resets the counter and stop flag and clears the clip, then broadcasts the
                // initial icon and time and an empty clip on both voice messages.
                _timeCounterInSeconds = 0;
                _userPressedStop = false;

                _voiceAsByte = Array.Empty<byte>();
                audioFile = Array.Empty<byte>();

                MessagingCenter.Send(this, "SetRecordIcon", _appConstants.Get_RECORDER_TIMER_ICON_INITIAL());
                MessagingCenter.Send(this, "SetTimeRecorded", _appConstants.Get_RECORDER_TIMER_TIME_INITIAL());

                MessagingCenter.Send(this, "SetVoiceMail", _voiceAsByte);
                MessagingCenter.Send(this, "SetVoiceRecording", _voiceAsByte);
            }
            catch(Exception ex)
            {
                DebugLogger.LogException(ex, nameof(Delete));
            }
        }
        #endregion
    }
}
