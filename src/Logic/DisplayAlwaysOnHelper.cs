/*
 * Sets the MAUI DeviceDisplay.KeepScreenOn flag to true or false, so the screen stays lit or may
 * turn off again.
 */
using Microsoft.Maui.Devices;

namespace Stoercode.Logic;

public static class DisplayAlwaysOnHelper
{
    public static void TurnOnDisplayAlwaysOn()
    {
        DeviceDisplay.KeepScreenOn = true;
    }

    public static void TurnOffDisplayAlwaysOn()
    {
        DeviceDisplay.KeepScreenOn = false;
    }

}
