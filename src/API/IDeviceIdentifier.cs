/*
 * Declares one method that returns a device identifier as a string.
 */
namespace Stoercode.API
{
    public interface IDeviceIdentifier
    {
        string GetDeviceIdentifier();
    }
}
