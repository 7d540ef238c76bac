namespace Stoercode.Persistence
{
  /// <summary>
  /// This interface is made for the authorisation process. 
  /// </summary>
  public interface IAuthenficationServer
  {
    bool IsValid(string username, string password, string deviceinfo);
  }
}
