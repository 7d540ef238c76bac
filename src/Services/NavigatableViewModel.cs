namespace Stoercode.Services
{
  /// <summary>
  /// This enum provides all possible views.
  /// </summary>
  public enum NavigatableViewModel
  {
    Errorcode,
    DataItemDetail,
    Imprint,
    AdditionalDocument,
    NavigationElement,
    SearchResult,
    Startup,
    Update,
    Menu,
    Favoriten,
    Codes,
    Wartungsplan,
    WartungsplanObject,
    Login,
    ResetPassword,
    Debug
  }
}
