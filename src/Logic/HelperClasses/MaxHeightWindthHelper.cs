/*
 * Returns a size in device-independent units from the main display: the width, or 80% of the
 * height, after dividing pixels by density.
 */
using Microsoft.Maui.Devices;
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses;

public class MaxHeightWindthHelper : IMaxHeightWindthHelper
{
    public double CalculateWidthHeight(bool isHeight)
    {
        //sich besorgen
        var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
        var width = mainDisplayInfo.Width;
        var height = mainDisplayInfo.Height;
        var density = mainDisplayInfo.Density;
        var widthScaled = width / density;
        var heightScaled = height / density;
        // E.g. 1080×2400 px at density 3 gives 360 wide and 800 high, so 640 is returned for
        // height.
        var maxHeight = heightScaled * 0.8;
        return isHeight ? maxHeight : widthScaled;
    }
}
