/*
 * Turns a bound amount into display text through the GetRoubleText extension for one-way bindings.
 * Null passes through as null, and converting back is not supported.
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;
using Bririvo.Common.Extensions;
using static Bririvo.Site.Api.Abstractions.Data.Prices;

namespace Bririvo.Mobile.GALDEVAN.Converters
{
    public class AmountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The value must be a boxed long; any other type, even a boxed int, throws
            // InvalidCastException on this cast.
            return ((long)value).GetRoubleText();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
