namespace Stoercode.API
{
	/// <summary>
	/// I encrypting.
	/// </summary>
	public interface IEncrypting
    {
        string EncryptIt(string s, string key, string IV);
    }
}
