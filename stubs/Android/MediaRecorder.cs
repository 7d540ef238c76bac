// Stands in for Android.Media.MediaRecorder of Mono.Android: records nothing, but leaves a short 3GPP file at its output path.
namespace Android.Media;

/// <summary>
/// Where the recorder takes its sound from.
/// </summary>
public enum AudioSource
{
    /// <summary>
    /// The microphone.
    /// </summary>
    Mic = 1,
}

/// <summary>
/// The file format the recorder writes.
/// </summary>
public enum OutputFormat
{
    /// <summary>
    /// 3GPP.
    /// </summary>
    ThreeGpp = 1,
}

/// <summary>
/// The codec the recorder encodes with.
/// </summary>
public enum AudioEncoder
{
    /// <summary>
    /// AMR narrowband.
    /// </summary>
    AmrNb = 1,
}

/// <summary>
/// Records sound into a file. The device has no microphone: on <see cref="Stop"/> the file holds only a 3GPP header.
/// </summary>
public class MediaRecorder : Java.Lang.Object
{
    // The "ftyp" box that opens a 3GPP file.
    static readonly byte[] ThreeGppHeader =
    [
        0, 0, 0, 24, (byte)'f', (byte)'t', (byte)'y', (byte)'p', (byte)'3', (byte)'g', (byte)'p', (byte)'4',
        0, 0, 0, 0, (byte)'i', (byte)'s', (byte)'o', (byte)'m', (byte)'3', (byte)'g', (byte)'p', (byte)'4',
    ];

    string? _outputFile;

    /// <summary>
    /// Sets where the sound comes from.
    /// </summary>
    public void SetAudioSource(AudioSource audioSource)
    {
    }

    /// <summary>
    /// Sets the file format.
    /// </summary>
    public void SetOutputFormat(OutputFormat outputFormat)
    {
    }

    /// <summary>
    /// Sets the codec.
    /// </summary>
    public void SetAudioEncoder(AudioEncoder audioEncoder)
    {
    }

    /// <summary>
    /// Sets the file to record into.
    /// </summary>
    public void SetOutputFile(string path)
    {
        _outputFile = path;
    }

    /// <summary>
    /// Gets ready to record.
    /// </summary>
    public void Prepare()
    {
    }

    /// <summary>
    /// Starts recording.
    /// </summary>
    public void Start()
    {
    }

    /// <summary>
    /// Stops recording and writes the file.
    /// </summary>
    public void Stop()
    {
        File.WriteAllBytes(_outputFile!, ThreeGppHeader);
    }

    /// <summary>
    /// Frees the recorder.
    /// </summary>
    public void Release()
    {
    }
}
