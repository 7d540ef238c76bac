/*
 * Gives three haptic feedback patterns that differ only in length: 0.5 s for errors, 0.3 s for
 * warnings and 0.1 s for success. Each public method hands its duration to one private helper that
 * queues the vibration on the main thread, and logs any exception instead of rethrowing it.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;
using System;

namespace Stoercode.Droid.Services
{
    public class RumbleService : IRumbleService
    {
        public void RumbleError()
        {
            try
            {
                // The catch only sees failures raised while the work is being queued, because the
                // vibration itself runs later on the main thread.
                VibrateForSeconds(0.5);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "RumbleError");
            }
        }

        public void RumbleSuccess()
        {
            try
            {
                VibrateForSeconds(0.1);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "RumbleSuccess");
            }
        }

        public void RumbleWarning()
        {
            try
            {
                VibrateForSeconds(0.3);
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "RumbleWarning");
            }
        }

        private void VibrateForSeconds(double seconds)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // From API 26 the vibration uses VibrationEffect at amplitude 60 on Android's 1 to
                // 255 scale; older versions fall back to the MAUI Vibration API.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
                {
                    TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
                    Android.OS.Vibrator vibrator = (Android.OS.Vibrator)Android.App.Application.Context.GetSystemService(Android.App.Application.VibratorService);
                    // For 0.5 s, Milliseconds gives 500; it holds only the part below one second,
                    // which equals the whole duration for the sub-second values used here.
                    vibrator.Vibrate(Android.OS.VibrationEffect.CreateOneShot(timeSpan.Milliseconds, 60));
                }
                else
                {
                    Vibration.Vibrate(TimeSpan.FromSeconds(seconds));
                }
            });
        }
    }
}
