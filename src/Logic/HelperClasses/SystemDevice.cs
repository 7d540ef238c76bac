namespace Stoercode.Logic.HelperClasses
{
  /// <summary>
  /// This enum provides the device system.
  /// </summary>
  public enum SystemDevice 
  {
    STOERCODE,
    GERAET
  }
}
