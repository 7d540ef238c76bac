namespace Stoercode.Persistence
{
  /// <summary>
  /// This interface is made to send data to a ticket system in form of e-mail.
  /// </summary>
  public interface ITicketTable
  {
    bool SubmitTicket(string content, string username);
  }
}
