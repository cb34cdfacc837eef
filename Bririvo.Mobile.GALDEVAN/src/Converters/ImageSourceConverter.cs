/*
 * Wraps the URI that the base class's GetUri builds from the bound value in a UriImageSource, for
 * bindings that need an image rather than an address; converting back is not supported.
 */
using CommunityToolkit.Maui.ImageSources;
using Microsoft.Maui.Controls;
using System;
using System.Globalization;
using Bririvo.Common.Extensions;
using Bririvo.Mobile.GALDEVAN.Converters.Base;

namespace Bririvo.Mobile.GALDEVAN.Converters
{
    public class ImageSourceConverter : ImageSourceConverterBase, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new UriImageSource
            {
                Uri = this.GetUri(value),
                CacheValidity = TimeSpan.FromDays(365),
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
