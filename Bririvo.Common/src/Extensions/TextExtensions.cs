using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Bririvo.Common.Extensions;

public static class TextExtensions
{
    /// <summary>
    /// Categories of text that <see cref="RemoveRedundantText"/> cuts out.
    /// </summary>
    public enum RedundantTextCategoryName
    {
    }

    private static readonly Dictionary<RedundantTextCategoryName, string[]> RedundantTexts = new();

    /// <summary>
    /// Picks the Russian plural form of a noun for the number: one (1, 21, 101), few (2-4, 22-24)
    /// or many (0, 5-20, 25-30). A fractional number takes the few form ("1,5 часа").
    /// </summary>
    public static string Case(this int number, string one, string few, string many)
        => Case((long)number, one, few, many);

    public static string Case(this double number, string one, string few, string many)
        => number % 1 != 0 ? few : Case((long)number, one, few, many);

    private static string Case(long number, string one, string few, string many)
    {
        long n = Math.Abs(number) % 100;
        if (n >= 11 && n <= 14)
        {
            return many;
        }

        return (n % 10) switch
        {
            1 => one,
            2 or 3 or 4 => few,
            _ => many
        };
    }

    /// <summary>
    /// Trims the text and collapses every run of white space to one space.
    /// </summary>
    public static string CleanupSpaces(this string text)
        => text == null ? null : Regex.Replace(text, @"\s+", " ").Trim();

    /// <summary>
    /// Upper-cases the first letter of the text, or of each word when eachWord is set.
    /// </summary>
    public static string Capitalize(this string text, bool eachWord)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        if (eachWord)
        {
            return string.Join(' ', text.Split(' ').Select(o => o.Capitalize(false)));
        }

        return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
    }

    /// <summary>
    /// The full years from the birth date to the relative date, as "N лет".
    /// </summary>
    public static string GetAgeText(this DateTime birthDate, DateTime relative)
    {
        int years = relative.Year - birthDate.Year;
        if (relative.Date < birthDate.Date.AddYears(years))
        {
            years--;
        }

        return $"{years} {years.Case("год", "года", "лет")}";
    }

    /// <summary>
    /// The size in bytes as text: "512 Б", "1,5 КБ", "12 МБ", "2,1 ГБ".
    /// </summary>
    public static string GetFileSizeText(this long length)
    {
        string[] units = { "Б", "КБ", "МБ", "ГБ", "ТБ" };
        double size = length;
        int unit = 0;
        while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
        {
            size /= 1024;
            unit++;
        }

        return $"{Math.Round(size, 1).ToString(CultureInfo.GetCultureInfo("ru-RU"))} {units[unit]}";
    }

    /// <summary>
    /// The text cut to at most length characters, with the suffix after a cut.
    /// </summary>
    public static string GetChunk(this string text, int length, string suffix = "...")
    {
        if (text == null || text.Length <= length)
        {
            return text;
        }

        return text.Substring(0, length).TrimEnd() + suffix;
    }

    /// <summary>
    /// The items joined into a sentence: "A, B и C" for the separators ", " and " и ".
    /// </summary>
    public static string GetSentence(this IEnumerable<string> items, string separator, string lastSeparator)
    {
        var list = items.ToList();
        return list.Count < 2 ? string.Concat(list) : string.Join(separator, list.Take(list.Count - 1)) + lastSeparator + list[^1];
    }

    public static string RemoveRedundantText(this string text, RedundantTextCategoryName category)
    {
        if (text == null || !RedundantTexts.TryGetValue(category, out var redundantTexts))
        {
            return text;
        }

        return redundantTexts.Aggregate(text, (current, redundant) => current.Replace(redundant, string.Empty)).CleanupSpaces();
    }

    /// <summary>
    /// "Иванов И. И." from the parts of a name; missing parts are left out.
    /// </summary>
    public static string GetShortName(string lastName, string firstName, string middleName, bool spaceBetweenInitials = true)
    {
        string initials = string.Join(spaceBetweenInitials ? " " : string.Empty,
            new[] { firstName, middleName }.Where(o => !string.IsNullOrWhiteSpace(o)).Select(o => char.ToUpper(o.Trim()[0]) + "."));
        return $"{lastName} {initials}".Trim();
    }
}
