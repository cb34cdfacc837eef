/*
 * Builds price text from the long values of a multi-binding: the one amount alone when all are
 * equal, otherwise the smallest amount prefixed with "от".
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;
using System.Linq;
using Bririvo.Common.Extensions;

namespace Bririvo.Mobile.GALDEVAN.Converters
{
    /// <summary>
    /// Конвертер, формирующий случае одинаковых значений строку вида "V<sub>MIN</sub>",
    /// в остальных случаях строку вида "от V<sub>MIN</sub>" для значений типа <see cref="long"/> из values.
    /// </summary>
    public class PriceFromToConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return null;
            }

            // Non-long values are dropped, duplicates merged and the rest sorted ascending, so
            // First is the minimum; for example {500L, 300L, 500L, "x"} gives [300, 500].
            var amounts = values.Where(o => o != null && o is long)
                                .Select(o => (long)o)
                                .Distinct()
                                .OrderBy(o => o)
                                .ToList();

            if (!amounts.Any())
            {
                return null;
            }

            // One distinct amount, as from {500L, 500L}, gives its text alone, while [300, 500]
            // gives "от" plus the text for 300.
            if (amounts.Count == 1)
            {
                return amounts.First().GetRoubleText();
            }

            return $"от {amounts.First().GetRoubleText()}";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
