/*
 * Returns the URI that the base class's GetUri builds from the bound value without wrapping it,
 * unlike ImageSourceConverter; converting back is not supported.
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;
using Bririvo.Common.Extensions;
using Bririvo.Mobile.GALDEVAN.Converters.Base;

namespace Bririvo.Mobile.GALDEVAN.Converters
{
    public class ImageUrlConverter : ImageSourceConverterBase, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.GetUri(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
