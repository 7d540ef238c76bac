namespace Stoercode.Model
{
  /// <summary>
  /// This inum represents all filter states.
  /// </summary>
  public enum Filter
  {
    STOERCODE,
    GERAET
  }
}
