/*
 * Picks a font family name from a boolean binding value, so a list item title can switch between
 * normal and bold fonts.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
    public class ListItemTitleBoldConverter : IValueConverter
    {
        public string FontFamilyNormal { get; set; }
        public string FontFamilyBold { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast throws if the value is null or not a bool.
            return (bool)value ? FontFamilyBold : FontFamilyNormal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
