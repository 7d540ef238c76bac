// Stands in for Android.App.Application and Android.Content.Context of Mono.Android: the app's context and its system services.
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// The running app.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Name of the vibrator service.
        /// </summary>
        public const string VibratorService = "vibrator";

        /// <summary>
        /// The app's context.
        /// </summary>
        public static Context Context { get; } = new Context();
    }
}

namespace Android.Content
{
    /// <summary>
    /// The app's context: it hands out the system services.
    /// </summary>
    public class Context : Java.Lang.Object
    {
        /// <summary>
        /// The system service named <paramref name="name"/>; the device has only a vibrator.
        /// </summary>
        public Java.Lang.Object? GetSystemService(string name)
        {
            return name == Android.App.Application.VibratorService ? new Android.OS.Vibrator() : null;
        }
    }
}
