/*
 * Wraps another IRumbleService taken from the service helper and forwards each of the three
 * vibration calls to it. On Windows (WinUI) every call does nothing instead, so callers can invoke
 * these methods without checking the platform themselves.
 */
using Microsoft.Maui.Devices;
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Logic
{
    public class RumbleFactory : IRumbleService
    {
        //Services
        readonly IRumbleService _rumbleService = ServiceHelper.GetService<IRumbleService>();

        public void RumbleError()
        {
            if (!DeviceInfo.Platform.Equals(DevicePlatform.WinUI))
                _rumbleService.RumbleError();
        }

        public void RumbleSuccess()
        {
            if (!DeviceInfo.Platform.Equals(DevicePlatform.WinUI))
                _rumbleService.RumbleSuccess();
        }

        public void RumbleWarning()
        {
            if (!DeviceInfo.Platform.Equals(DevicePlatform.WinUI))
                _rumbleService.RumbleWarning();
        }
    }
}
