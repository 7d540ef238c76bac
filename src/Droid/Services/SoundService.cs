/*
 * Records microphone audio to one file path from MainActivity.GetFileName() and plays byte arrays
 * back by writing them to that same file. The player and recorder fields are the shared state, and
 * null means not running. A caller starts with StartRecording, then calls StopRecording to get the
 * recorded bytes. Every method does nothing, or returns false or an empty array, below API 23.
 * Exceptions are logged and swallowed.
 */
using Android.Content;
using Android.Media;
using Android.Runtime;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;
using System;
using System.IO;
using System.Numerics;

namespace Stoercode.Droid.Services
{
    public class SoundService : IRecorder
    {
        /// <summary>
        /// Set while a playback has been prepared; cleared when it is replaced or released.
        /// </summary>
        MediaPlayer? player;
        MediaRecorder? recorder;

        public bool IsPlayerRunning()
        {
            try
            {
                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    // Running only means a player object exists, not that audio is still audible.
                    return player != null;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SoundService.IsPlayerRunning");
                return false;
            }
        }

        public bool IsRecorderRunning()
        {
            try
            {
                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    return recorder != null;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SoundService.IsRecorderRunning");
                return false;
            }
        }

        public void PlayRecording()
        {
        }

        public void PlayRecording(byte[] voiceAsByte)
        {
            try
            {
                // The helper stops and disposes the old player but cannot clear the field, so the
                // next line does that before the shared file is reused.
                StopCurrentPlayer(player);
                player = null;
                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    // An empty array writes nothing and leaves player null.
                    if (voiceAsByte.Length > 0)
                    {
                        // Overwrites the same file the recorder writes to, so any recording that
                        // has not been read yet is lost.
                        File.WriteAllBytes(MainActivity.GetFileName(), voiceAsByte);
                        player = new MediaPlayer();
                        // Playback starts from the Prepared handler, not directly after the
                        // Prepare call.
                        player.Prepared += (sender, e) =>
                        {
                            player.Start();
                        };
                        player.SetDataSource(MainActivity.GetFileName());
                        player.SetVolume(1, 1);
                        player.Prepare();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SoundService.PlayRecording");
            }
        }

        /// <summary>
        /// Takes the player as an argument, so it never nulls the field; callers must do that
        /// themselves.
        /// </summary>
        void StopCurrentPlayer(MediaPlayer? player)
        {
            try
            {
                if (player != null)
                {
                    player.Stop();
                    player.Dispose();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SoundService.StopCurrentPlayer");
            }
        }

        public void StartRecording()
        {
            try
            {
                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    // Releases any recorder that is still open, so a second StartRecording call
                    // does not leave an earlier recorder holding the microphone.
                    recorder?.Release();
                    recorder = new MediaRecorder();
                    // The calls run in MediaRecorder's required state order: source, format,
                    // encoder, output file, Prepare, Start.
                    recorder.SetAudioSource(AudioSource.Mic);
                    recorder.SetOutputFormat(OutputFormat.ThreeGpp);
                    recorder.SetAudioEncoder(AudioEncoder.AmrNb);
                    recorder.SetOutputFile(MainActivity.GetFileName());
                    recorder.Prepare();
                    recorder.Start();
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SoundService.StartRecording");
            }
        }

        public byte[] StopRecording()
        {
            try
            {
                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    // Also tears down any player, so this call ends playback as well as recording.
                    if (IsPlayerRunning())
                    {
                        player?.Release();
                        player = null;
                    }
                    if (IsRecorderRunning())
                    {
                        recorder?.Stop();
                        recorder?.Release();
                        recorder = null;
                    }

                    // Reads the shared file even when no recorder was active, so it returns
                    // whatever was last written there; a missing file lands in the catch and
                    // yields an empty array.
                    return File.ReadAllBytes(MainActivity.GetFileName());
                }
                return Array.Empty<byte>();
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "SoundService.StopRecording");
                return Array.Empty<byte>();
            }
        }
    }
}
