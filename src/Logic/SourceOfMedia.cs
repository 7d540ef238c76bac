namespace Stoercode.Logic
{
  /// <summary>
  /// This enum represents the source of a media.
  /// </summary>
  public enum SourceOfMedia
  {
    SAVED_PICTURE,
    CAMERA,
    NO_MEDIA
  }
}
