/*
 * An empty class with no members beyond a parameterless constructor.
 */
namespace Stoercode.Services;

public class SecureStorageAccountStore
{
    public SecureStorageAccountStore()
    {
    }
}
