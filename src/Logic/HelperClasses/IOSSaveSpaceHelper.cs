/*
 * Computes a spacing value proportional to screen height on iOS, returning 0 on every other
 * platform or after an error.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses
{
    public class IOSSaveSpaceHelper : IIOSSaveSpaceHelper
    {
        public double CalculateIOSSaveSpace(bool isBottom)
        {
            double save = 0;

            try
            {

                if (DeviceInfo.Current.Platform.Equals(DevicePlatform.iOS))
                {
                    var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
                    var height = mainDisplayInfo.Height;
                    var density = mainDisplayInfo.Density;
                    // Pixels divided by density give device-independent units; for example, 2532 /
                    // 3 = 844.
                    var heightInDp = height / density;

                    if (isBottom)
                    {
                        // With 844 units, the bottom value is 844 × 0.013 ≈ 10.97.
                        save = heightInDp * 0.013;
                    }
                    else
                    {
                        // With 844 units, the top value is 844 × 0.027 ≈ 22.79.
                        save = heightInDp * 0.027;
                    }
                }
                else
                {
                    save = 0;
                }
            }
            catch (Exception ex)
            {
                DebugLogger.LogException(ex, "CalculateIOSSaveSpace");
            }

            // After a caught exception, this returns whatever save held at that point, which is 0
            // unless an assignment was already made.
            return save;
        }
    }
}
