// Stands in for Android.Media.MediaPlayer of Mono.Android: plays nothing, but reports being prepared.
namespace Android.Media;

/// <summary>
/// Plays a sound file. The device has no speaker: playing does nothing.
/// </summary>
public class MediaPlayer : Java.Lang.Object
{
    /// <summary>
    /// Raised when the player is ready to play.
    /// </summary>
    public event EventHandler? Prepared;

    /// <summary>
    /// Sets the file to play.
    /// </summary>
    public void SetDataSource(string path)
    {
    }

    /// <summary>
    /// Sets the volume of the left and right channel, 0 to 1.
    /// </summary>
    public void SetVolume(float leftVolume, float rightVolume)
    {
    }

    /// <summary>
    /// Gets ready to play and raises <see cref="Prepared"/>.
    /// </summary>
    public void Prepare()
    {
        Prepared?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Starts playing.
    /// </summary>
    public void Start()
    {
    }

    /// <summary>
    /// Stops playing.
    /// </summary>
    public void Stop()
    {
    }

    /// <summary>
    /// Frees the player.
    /// </summary>
    public void Release()
    {
    }

    /// <summary>
    /// Frees the player.
    /// </summary>
    public void Dispose()
    {
    }
}
