/*
 * Maps a ListItemBulletType binding value to one of three settable Thickness margins, so list item
 * spacing can follow the bullet kind. Conversion is one-way only.
 */
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
    public class ListItemBulletMarginConverter : IValueConverter
    {
        public Thickness NoneMargin { get; set; }
        public Thickness ImageMargin { get; set; }
        public Thickness IconMargin { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ListItemBulletType bulletType)
            {
                // Icon and Image get their own margins; every other enum value falls through to
                // NoneMargin.
                return bulletType switch
                {
                    ListItemBulletType.Icon => IconMargin,
                    ListItemBulletType.Image => ImageMargin,
                    _ => NoneMargin
                };
            }

            // Input that is not a ListItemBulletType, including null, returns the int 0 rather
            // than a Thickness.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
