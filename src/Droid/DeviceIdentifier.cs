using Stoercode.API;
using System;

namespace Stoercode.Droid
{
    /// <summary>
    /// Identifies the device towards the server.
    /// </summary>
    public class DeviceIdentifier : IDeviceIdentifier
    {
        public string GetDeviceIdentifier()
        {
            return Environment.MachineName;
        }
    }
}
