/*
 * Replaces each character invalid in file names on this platform with a space, then collapses
 * spacing through CleanupSpaces.
 */
using System;
using System.IO;
using System.Net.Mail;

namespace Bririvo.Common.Extensions;

public static class EmailExtensions
{
    public static string ToValidEmailSubject(this string subject)
    {
        var result = subject;
        foreach (char @char in Path.GetInvalidFileNameChars())
        {
            result = result.Replace(oldChar : @char, newChar : ' ');
        }

        return result.CleanupSpaces();
    }
}
