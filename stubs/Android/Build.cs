// Stands in for Android.OS.Build and Android.OS.BuildVersionCodes of Mono.Android: the device reports a fixed API level.
namespace Android.OS;

/// <summary>
/// API levels of Android.
/// </summary>
public enum BuildVersionCodes
{
    /// <summary>
    /// Android 13.
    /// </summary>
    Tiramisu = 33,
}

/// <summary>
/// Facts about the device's build.
/// </summary>
public static class Build
{
    /// <summary>
    /// Facts about the Android version.
    /// </summary>
    public static class VERSION
    {
        /// <summary>
        /// The device's API level: Android 13.
        /// </summary>
        public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
    }
}
