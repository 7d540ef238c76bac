/*
 * A one-way binding converter that turns an int into true only when it equals the current task ID
 * from IWartungsplanInfo, so just the matching list item is flagged.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using Stoercode.API;

namespace Stoercode.Logic.HelperClasses
{
    public class DropDownConverter : IValueConverter
    {
        private readonly IWartungsplanInfo _wartungsplanInfo = ServiceHelper.GetService<IWartungsplanInfo>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast requires a boxed int; any other type throws InvalidCastException.
            if ((int)value == _wartungsplanInfo.GetActualTaskID())
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
