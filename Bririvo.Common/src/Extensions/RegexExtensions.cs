/*
 * Holds unanchored patterns for phone numbers, car plates, car models and ambulatory card numbers,
 * with helpers to anchor a pattern and test for a leading digit.
 */
using System.Text.RegularExpressions;

namespace Bririvo.Common.Extensions;

/// <summary>
/// Регулярные выражения для работы с текстом
/// </summary>
public static class RegexExtensions
{
    /// <summary>
    /// Optional +7, 7 or 8 prefix, then ten digits grouped 3-3-2-2, with optional space or hyphen
    /// separators and optional parentheses around the first group.
    /// </summary>
    public const string PhoneRegex = @"(\+7|7|8)?[\s\-]?\(?[0-9]{3}\)?[\s\-]?[0-9]{3}[\s\-]?[0-9]{2}[\s\-]?[0-9]{2}";
    /// <summary>
    /// One letter, three digits, two letters, then two or three region digits, with whitespace
    /// allowed between groups.
    /// </summary>
    public const string CarNumberRegex = @"[а,А,в,В,е,Е,к,К,м,М,н,Н,о,О,р,Р,с,С,т,Т,у,У,х,Х,a,A,B,c,C,e,E,H,k,K,M,o,O,p,P,T,x,X,y,Y]{1}\s*\d{3}\s*[а,А,в,В,е,Е,к,К,м,М,н,Н,о,О,р,Р,с,С,т,Т,у,У,х,Х,a,A,B,c,C,e,E,H,k,K,M,o,O,p,P,T,x,X,y,Y]{2}\s*\d{2,3}\s*";
    public const string CarModelRegex = @"\w{2,}";
    public const string AmbulatoryCardRegex = @"[АаAa]*\d{1,}-\d{2}";

    public static string GetSingleLineRegex(this string regex)
    {
        if (!regex.StartsWith(@"^"))
            regex = @"^" + regex;

        // A trailing escaped \$ matches a literal dollar, so an anchor is still appended: "ab\$"
        // becomes "^ab\$$", while "ab$" becomes "^ab$".
        if (!regex.EndsWith(@"$") || regex.EndsWith(@"\$"))
            regex += @"$";

        return regex;
    }

    /// <summary>
    /// Начинается ли текст на цифру
    /// </summary>
    public static bool StartsWithNumber(this string text)
    {
        Match match = Regex.Match(text, @"^\d");

        return match.Success;
    }
}
