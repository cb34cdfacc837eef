/*
 * Sanitizes only the base name: invalid characters, and optionally dots and spaces, become
 * replaceChar, and the original extension is reattached unchanged. Any directory part is dropped,
 * so "a.b.txt" with replaceDots gives "a_b.txt".
 */
using System.IO;

namespace Bririvo.Common.Extensions;

public static class FileExtensions
{
    public static string ToValidFileName(this string fileName, char replaceChar = '_', bool replaceDots = false,
                                         bool replaceWhitespaces = false)
    {
        string file = Path.GetFileNameWithoutExtension(path : fileName);

        foreach (char c in Path.GetInvalidFileNameChars())
        {
            file = file.Replace(oldChar : c, newChar : replaceChar);
        }

        if (replaceDots)
        {
            file = file.Replace(oldChar : '.', newChar : replaceChar);
        }

        if (replaceWhitespaces)
        {
            file = file.Replace(oldChar : ' ', newChar : replaceChar);
        }

        return file + Path.GetExtension(path : fileName);
    }
}
