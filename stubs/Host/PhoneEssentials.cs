// Stands in for the phone's side of MAUI Essentials: what an Android phone answers to the Essentials the app calls
// (Preferences, SecureStorage, FileSystem, Connectivity, DeviceInfo, DeviceDisplay, Vibration, MediaPicker, Launcher, Browser,
// Email, Share, MainThread). Their setters are internal in the net10.0 build of Essentials, so they are set by reflection, here only.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace Stoercode.Host;

/// <summary>Sets the phone's Essentials implementations.</summary>
static class PhoneEssentials
{
    /// <summary>
    /// The app's data folder: LocalApplicationData (XDG_DATA_HOME, else ~/.local/share), created if missing.
    /// </summary>
    public static string AppDataDirectory
    {
        get
        {
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    public static void Install(AppHost host)
    {
        var dir = AppDataDirectory;
        Set(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => host.Ui.IsCurrent), (Action<Action>)(a => host.Ui.Dispatch(a)));
        Set(typeof(Preferences), "SetDefault", new PhonePreferences(Path.Combine(dir, "preferences.json")));
        Set(typeof(SecureStorage), "SetDefault", new PhoneSecureStorage(Path.Combine(dir, "securestorage.json")));
        Set(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(dir));
        Set(typeof(Connectivity), "SetCurrent", host.Connectivity);
        Set(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        Set(typeof(DeviceDisplay), "SetCurrent", new PhoneDeviceDisplay(host));
        Set(typeof(Vibration), "SetDefault", new PhoneVibration(host));
        Set(typeof(MediaPicker), "SetDefault", new PhoneMediaPicker(host));
        Set(typeof(Launcher), "SetDefault", new PhoneLauncher(host));
        Set(typeof(Browser), "SetDefault", new PhoneBrowser(host));
        Set(typeof(Email), "SetDefault", new PhoneEmail(host));
        Set(typeof(Share), "SetDefault", new PhoneShare(host));
    }

    static void Set(Type facade, string method, params object[] args)
    {
        var setter = facade.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            ?? throw new MissingMethodException(facade.FullName, method);
        setter.Invoke(null, args);
    }
}

/// <summary>A small key/value file in the app data folder (the phone keeps these across restarts).</summary>
sealed class ValueFile(string path)
{
    readonly object _gate = new();

    public Dictionary<string, string> Load()
    {
        lock (_gate)
            return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new() : new();
    }

    public void Change(Action<Dictionary<string, string>> change)
    {
        lock (_gate)
        {
            var values = Load();
            change(values);
            File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}

/// <summary>Preferences, kept in preferences.json of the app data folder.</summary>
sealed class PhonePreferences(string path) : IPreferences
{
    readonly ValueFile _file = new(path);

    static string Key(string key, string? sharedName) => string.IsNullOrEmpty(sharedName) ? key : sharedName + "/" + key;

    public bool ContainsKey(string key, string? sharedName = null) => _file.Load().ContainsKey(Key(key, sharedName));

    public void Remove(string key, string? sharedName = null) => _file.Change(v => v.Remove(Key(key, sharedName)));

    public void Clear(string? sharedName = null) => _file.Change(v =>
    {
        foreach (var k in v.Keys.Where(k => string.IsNullOrEmpty(sharedName) ? !k.Contains('/') : k.StartsWith(sharedName + "/")).ToList())
            v.Remove(k);
    });

    public void Set<T>(string key, T value, string? sharedName = null)
    {
        if (value == null)
        {
            Remove(key, sharedName);
            return;
        }
        string text = value switch
        {
            DateTime d => d.ToBinary().ToString(CultureInfo.InvariantCulture),
            DateTimeOffset o => o.ToString("O", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString()!,
        };
        _file.Change(v => v[Key(key, sharedName)] = text);
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        if (!_file.Load().TryGetValue(Key(key, sharedName), out var text))
            return defaultValue;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        object value = type == typeof(DateTime) ? DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture))
            : type == typeof(DateTimeOffset) ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture)
            : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        return (T)value;
    }
}

/// <summary>SecureStorage, kept in securestorage.json of the app data folder (the phone encrypts it; this stand-in does not).</summary>
sealed class PhoneSecureStorage(string path) : ISecureStorage
{
    readonly ValueFile _file = new(path);

    public Task<string?> GetAsync(string key) =>
        Task.FromResult(_file.Load().TryGetValue(key, out var value) ? value : null);

    public Task SetAsync(string key, string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        _file.Change(v => v[key] = value);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var removed = false;
        _file.Change(v => removed = v.Remove(key));
        return removed;
    }

    public void RemoveAll() => _file.Change(v => v.Clear());
}

/// <summary>The app's folders: data = LocalApplicationData, cache below it; package files next to the program.</summary>
sealed class PhoneFileSystem(string appData) : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(appData, "cache")).FullName;

    public string AppDataDirectory => appData;

    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

/// <summary>
/// The phone's network state: on Wi-Fi with internet unless changed through the API. Whether the server answers is
/// something the app finds out with its own HTTP check.
/// </summary>
public sealed class PhoneConnectivity : IConnectivity
{
    NetworkAccess _access = NetworkAccess.Internet;
    IReadOnlyList<ConnectionProfile> _profiles = [ConnectionProfile.WiFi];

    internal AppHost? Host { get; set; }

    public NetworkAccess NetworkAccess => _access;

    public IEnumerable<ConnectionProfile> ConnectionProfiles => _profiles;

    public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;

    /// <summary>Changes the network state; ConnectivityChanged reaches the app on its UI thread.</summary>
    public void Set(NetworkAccess access, params ConnectionProfile[] profiles)
    {
        _access = access;
        _profiles = profiles;
        Host?.Ui.Dispatch(() => ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(access, profiles)));
    }
}

/// <summary>An Android phone (the platform of the app's Droid part).</summary>
sealed class PhoneDeviceInfo : IDeviceInfo
{
    public string Model => "Pixel 7";

    public string Manufacturer => "Google";

    public string Name => "Pixel 7";

    public string VersionString => "14";

    public Version Version => new(14, 0);

    public DevicePlatform Platform => DevicePlatform.Android;

    public DeviceIdiom Idiom => DeviceIdiom.Phone;

    public DeviceType DeviceType => DeviceType.Virtual;
}

/// <summary>A phone display held upright: 1080 x 2400 pixels at density 2.625 (411 x 914 device-independent units).</summary>
sealed class PhoneDeviceDisplay(AppHost host) : IDeviceDisplay
{
    bool _keepScreenOn;

    public bool KeepScreenOn
    {
        get => _keepScreenOn;
        set
        {
            if (_keepScreenOn != value)
                host.Log(value ? "screen kept on" : "screen may turn off again");
            _keepScreenOn = value;
        }
    }

    public DisplayInfo MainDisplayInfo { get; } = new(1080, 2400, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);

    public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged
    {
        add { }
        remove { }
    }
}

/// <summary>Vibration: reported, not felt.</summary>
sealed class PhoneVibration(AppHost host) : IVibration
{
    public bool IsSupported => true;

    public void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));

    public void Vibrate(TimeSpan duration) => host.Log($"vibrate {duration.TotalSeconds:0.###} s");

    public void Cancel() => host.Log("vibration cancelled");
}

/// <summary>The gallery: picking a photo opens the photo picker dialog, answered with a file path. The phone has no camera.</summary>
sealed class PhoneMediaPicker(AppHost host) : IMediaPicker
{
    public bool IsCaptureSupported => false;

    public Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null) => host.Dialogs.PickPhoto();

    public async Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions? options = null) =>
        await host.Dialogs.PickPhoto() is { } photo ? [photo] : [];

    public Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) => throw new FeatureNotSupportedException("This phone has no camera.");

    public Task<FileResult?> PickVideoAsync(MediaPickerOptions? options = null) => throw new FeatureNotSupportedException("This phone has no videos.");

    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions? options = null) => throw new FeatureNotSupportedException("This phone has no videos.");

    public Task<FileResult?> CaptureVideoAsync(MediaPickerOptions? options = null) => throw new FeatureNotSupportedException("This phone has no camera.");
}

/// <summary>Opening other apps: reported with what would be opened, always successful.</summary>
sealed class PhoneLauncher(AppHost host) : ILauncher
{
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri)
    {
        host.Log($"open {uri}");
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(OpenFileRequest request)
    {
        host.Log($"open file {request.File?.FullPath}{(string.IsNullOrEmpty(request.Title) ? "" : $" (\"{request.Title}\")")}");
        return Task.FromResult(true);
    }

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}

/// <summary>The browser: reported with the address, always successful.</summary>
sealed class PhoneBrowser(AppHost host) : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        host.Log($"browser {uri}");
        return Task.FromResult(true);
    }
}

/// <summary>The mail app: reported with the message it would be given.</summary>
sealed class PhoneEmail(AppHost host) : IEmail
{
    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage? message)
    {
        host.Log(message == null
            ? "email (empty)"
            : $"email to {string.Join(", ", message.To ?? [])}: \"{message.Subject}\" \"{message.Body}\""
              + (message.Attachments is { Count: > 0 } a ? $" attachments: {string.Join(", ", a.Select(x => x.FullPath))}" : ""));
        return Task.CompletedTask;
    }
}

/// <summary>The share sheet: reported with what would be shared.</summary>
sealed class PhoneShare(AppHost host) : IShare
{
    public Task RequestAsync(ShareTextRequest request)
    {
        host.Log($"share \"{request.Title}\": \"{request.Text}\"{(string.IsNullOrEmpty(request.Uri) ? "" : $" {request.Uri}")}");
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareFileRequest request) => throw new NotSupportedException("The app shares no files.");

    public Task RequestAsync(ShareMultipleFilesRequest request) => throw new NotSupportedException("The app shares no files.");
}
