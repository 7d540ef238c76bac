/*
 * Chooses a layout column count from the device idiom and the main display's current orientation,
 * reading each count from the app constants service resolved once when the instance is created.
 * Phones use the phone pair of constants; every other idiom, tablets and desktops alike, uses the
 * tablet pair.
 */
using Stoercode.API;
using Stoercode.Logic.HelperClasses;

namespace Stoercode.Services;

/// <summary>
///     Method to calculate the current columncount
/// </summary>
public class DeviceOrientationService : IOrientationDevice
{
    private readonly IAppConstants _appConstants = ServiceHelper.GetService<IAppConstants>();

    /// <summary>
    ///     This method get the current columncount
    /// </summary>
    /// <returns>The current columncount</returns>
    public int GetColumnCount()
    {
        if (IsMobileDevice())
        {
            if (IsPortraitMode())
                return _appConstants.Get_PORTRAIT_PHONE();

            if (IsLandscapeMode())
                return _appConstants.Get_LANDSCAPE_PHONE();

            // Any orientation that is neither portrait nor landscape, such as unknown, falls back
            // to the portrait count.
            return _appConstants.Get_PORTRAIT_PHONE();
        }

        if (IsPortraitMode())
            return _appConstants.Get_PORTRAIT_TABLET();

        if (IsLandscapeMode())
            return _appConstants.Get_LANDSCAPE_TABLET();

        return _appConstants.Get_PORTRAIT_TABLET();
    }

    private bool IsMobileDevice()
    {
        return DeviceInfo.Idiom.Equals(DeviceIdiom.Phone);
    }

    private bool IsPortraitMode()
    {
        return DeviceDisplay.MainDisplayInfo.Orientation.Equals(DisplayOrientation.Portrait);
    }

    private bool IsLandscapeMode()
    {
        return DeviceDisplay.MainDisplayInfo.Orientation.Equals(DisplayOrientation.Landscape);
    }
}
