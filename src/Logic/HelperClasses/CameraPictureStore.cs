/*
 * Keeps one shared set of up to five camera photo paths and turns them into images or Base64 text
 * on demand. Callers store a path in a numbered slot through a setter, which also notifies
 * listeners on the main thread. The getters read the current slot each time, so they reflect the
 * latest path until Reset clears all slots. Only the path is stored, so the file must still exist
 * when an image or Base64 string is requested.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using System;
using System.IO;

namespace Stoercode.Logic.HelperClasses;

/// <summary>
/// Singleton class used to store paths to images taken with the camera.
/// </summary>
public class CameraPictureStore
{
    /// <summary>
    /// Lazy creates the single instance on first access to Instance, with thread-safe
    /// initialization by default.
    /// </summary>
    private static readonly Lazy<CameraPictureStore> lazy = new Lazy<CameraPictureStore>(() => new CameraPictureStore());
    /// <summary>
    /// Singleton-Instanz accessor.
    /// </summary>
    public static CameraPictureStore Instance => lazy.Value;

    /// <summary>
    /// Private, so Instance is the only way to get the store.
    /// </summary>
    private CameraPictureStore() { }

    // File paths for 5 pictures
    private string _filePath1;
    private string _filePath2;
    private string _filePath3;
    private string _filePath4;
    private string _filePath5;

    /// <summary>
    /// Event triggered when a new photo is taken and its path set.
    /// </summary>
    public event Action<int, string> FilePathChanged;

    /// <summary>
    /// Sets the file path for the first picture and invokes the event.
    /// </summary>
    /// <param name="path">Absolute file path of the image.</param>
    public void SetFilePath1(string path) => SetFilePathInternal(1, ref _filePath1, path);
    /// <summary>
    /// Sets the file path for the second picture and invokes the event.
    /// </summary>
    /// <param name="path">Absolute file path of the image.</param>
    public void SetFilePath2(string path) => SetFilePathInternal(2, ref _filePath2, path);
    /// <summary>
    /// Sets the file path for the third picture and invokes the event.
    /// </summary>
    /// <param name="path">Absolute file path of the image.</param>
    public void SetFilePath3(string path) => SetFilePathInternal(3, ref _filePath3, path);
    /// <summary>
    /// Sets the file path for the fourth picture and invokes the event.
    /// </summary>
    /// <param name="path">Absolute file path of the image.</param>
    public void SetFilePath4(string path) => SetFilePathInternal(4, ref _filePath4, path);
    /// <summary>
    /// Sets the file path for the fifth picture and invokes the event.
    /// </summary>
    /// <param name="path">Absolute file path of the image.</param>
    public void SetFilePath5(string path) => SetFilePathInternal(5, ref _filePath5, path);

    private void SetFilePathInternal(int index, ref string field, string path)
    {
        // The slot is written at once, but the event is only queued to the main thread, so
        // handlers run later and can update the UI. They get the captured path even if the slot
        // has changed in the meantime.
        field = path;
        MainThread.BeginInvokeOnMainThread(() => FilePathChanged?.Invoke(index, path));
    }
    
    /// <summary>
    /// Resets all stored picture paths to null.
    /// </summary>
    public void Reset()
    {
        // Raises no FilePathChanged event, so listeners are not told that the slots were cleared.
        _filePath1 = _filePath2 = _filePath3 = _filePath4 = _filePath5 = null;
    }

    /// <summary>
    /// Returns an image source for the first picture, or null if not found/invalid.
    /// </summary>
    public ImageSource? GetImageSource1() => CreateSafeImageSource(_filePath1);
    /// <summary>
    /// Returns an image source for the second picture, or null if not found/invalid.
    /// </summary>
    public ImageSource? GetImageSource2() => CreateSafeImageSource(_filePath2);
    /// <summary>
    /// Returns an image source for the third picture, or null if not found/invalid.
    /// </summary>
    public ImageSource? GetImageSource3() => CreateSafeImageSource(_filePath3);
    /// <summary>
    /// Returns an image source for the fourth picture, or null if not found/invalid.
    /// </summary>
    public ImageSource? GetImageSource4() => CreateSafeImageSource(_filePath4);
    /// <summary>
    /// Returns an image source for the fifth picture, or null if not found/invalid.
    /// </summary>
    public ImageSource? GetImageSource5() => CreateSafeImageSource(_filePath5);

    /// <summary>
    /// Returns the Base64 encoded string of the first image.
    /// </summary>
    public string GetBase64Image1() => GetBase64(_filePath1);
    /// <summary>
    /// Returns the Base64 encoded string of the second image.
    /// </summary>
    public string GetBase64Image2() => GetBase64(_filePath2);
    /// <summary>
    /// Returns the Base64 encoded string of the third image.
    /// </summary>
    public string GetBase64Image3() => GetBase64(_filePath3);
    /// <summary>
    /// Returns the Base64 encoded string of the fourth image.
    /// </summary>
    public string GetBase64Image4() => GetBase64(_filePath4);
    /// <summary>
    /// Returns the Base64 encoded string of the fifth image.
    /// </summary>
    public string GetBase64Image5() => GetBase64(_filePath5);

    private static ImageSource? CreateSafeImageSource(string? path)
    {
        try
        {
            // A null, empty or missing path yields null without logging.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;

            // The whole file is read into memory now, so the stream factory can be called many
            // times. Each call wraps the same bytes in a new MemoryStream without reopening the
            // file.
            byte[] bytes = File.ReadAllBytes(path);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }
        catch (Exception ex)
        {
            DebugLogger.LogException(ex, "Fehler beim Laden des Bildes aus " + path);
            return null;
        }
    }

    private static string GetBase64(string? path)
    {
        try
        {
            // An empty slot gives an empty string. A missing or unreadable file throws inside, is
            // logged and also gives an empty string, so callers cannot tell the two apart.
            return !string.IsNullOrEmpty(path)
                ? Convert.ToBase64String(File.ReadAllBytes(path))
                : string.Empty;
        }
        catch (Exception e)
        {
            DebugLogger.LogException(e, "Fehler beim Base64 laden");
            return string.Empty;
        }
    }
}
