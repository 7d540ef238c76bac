/*
 * Plain header data for a test run: plan id, user, object, device, date and comment.
 */
namespace Stoercode.Model;

class Test
{
    public int wpID = 0;
    public string userInfo;
    public string objektInfo;
    public string geraetInfo;
    public string datumInfo;
    public string comment;
}
