namespace Stoercode.Logic.HelperClasses
{
  /// <summary>
  /// This enum represents all possible states.
  /// </summary>
  public enum State
  {
    URI_PRICE,
    URI_REGISTER,
    EMAIL,
    RESET_PW,
    DEFAULT
  }
}
