/*
 * Formats kopecks as whole roubles in the ru-RU currency format. Division truncates, so 12399
 * shows as 123, and decimal prices are scaled by 100 before that.
 */
using System.Globalization;

namespace Bririvo.Common.Extensions;

public static class CurrencyExtensions
{
    public static string GetRoubleText(this long amount)
        =>
            (amount / 100).ToString("c0",
                                    CultureInfo.CreateSpecificCulture("ru-RU"));

    public static string GetRoubleText(this decimal price)
        => GetRoubleText(amount : (long)(price * 100m));
}
