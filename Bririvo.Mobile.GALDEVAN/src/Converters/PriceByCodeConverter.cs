/*
 * In a multi-binding, picks the price item whose Code equals a bound code from a bound price list,
 * returning null when either input is missing.
 */
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bririvo.Common.Extensions;
using static Bririvo.Site.Api.Abstractions.Data.Prices;

namespace Bririvo.Mobile.GALDEVAN.Converters
{
    /// <summary>
    /// Конвертер, получающий экземпляр цены по коду из values[0] по списку цен values[1].
    /// </summary>
    public class PriceByCodeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return null;
            }

            // values needs at least two elements. A first element that is not a string, or a
            // second that is not a sequence of PriceItem, throws on the cast.
            var code = (string)values[0];
            var priceItems = (IEnumerable<PriceItem>)values[1];

            if (code == null || priceItems == null)
            {
                return null;
            }

            // Yields null when no item has the code; SingleOrDefault throws
            // InvalidOperationException if two or more items share it.
            return priceItems.SingleOrDefault(o => o.Code == code);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
