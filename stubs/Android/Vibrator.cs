// Stands in for Android.OS.Vibrator and Android.OS.VibrationEffect of Mono.Android: the device has no vibration motor.
namespace Android.OS;

/// <summary>
/// The device's vibration motor; vibrating does nothing.
/// </summary>
public class Vibrator : Java.Lang.Object
{
    /// <summary>
    /// Vibrates as <paramref name="vibe"/> says.
    /// </summary>
    public void Vibrate(VibrationEffect vibe)
    {
    }
}

/// <summary>
/// How the device vibrates.
/// </summary>
public class VibrationEffect : Java.Lang.Object
{
    VibrationEffect()
    {
    }

    /// <summary>
    /// One vibration of <paramref name="milliseconds"/> at <paramref name="amplitude"/> (1 to 255).
    /// </summary>
    public static VibrationEffect CreateOneShot(long milliseconds, int amplitude)
    {
        return new VibrationEffect();
    }
}
