/*
 * Turns a ListItemImageStyle into a float corner radius, using two radii that are set as
 * properties.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
    public class ListItemImageCornerRadiusConverter : IValueConverter
    {
        public float RoundedRadius { get; set; }
        public float CircleRadius { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ListItemImageStyle style)
            {
                // Only Rounded selects RoundedRadius; every other style value gets CircleRadius.
                return style == ListItemImageStyle.Rounded ? RoundedRadius : CircleRadius;
            }

            // Input that is not a ListItemImageStyle, including null, returns the int 0 rather
            // than a float.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
