/*
 * Turns a cookie string in Set-Cookie form into a System.Net.Cookie. The Uri extension splits off
 * the name at the first '='. The second overload splits the rest into the value and its
 * attributes, applies the attributes it knows, and marks the cookie expired once its expiry has
 * passed. The Uri supplies only the default domain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Bririvo.Common.Extensions;

public static class CookieExtensions
{
    public static Cookie GetCookie(this Uri uri, string raw)
    {
        // Returns null when there is no '=' or when the name would be empty; everything after the
        // first '=', attributes included, is passed on as the value.
        var i = raw.IndexOf('=');
        if (i <= 0)
        {
            return null;
        }

        return GetCookie(uri : uri, name : raw[..i], value : raw[(i + 1) ..]);
    }

    public static Cookie GetCookie(Uri uri, string name, string value)
    {
        // __js_p_=0;wfivefivero=0;__exp_p_=5; expires=Thu, 23 Mar 2023 10:50:13 GMT; secure; path=/
        string[] cookieValues = value.Split(separator : "; ");

        Dictionary<string, string> cookieAttributes = new();
        // Each segment is keyed by its text before the first '=' and valued by its text after the
        // last '='. A bare flag such as "secure" becomes both key and value. Splitting on "; "
        // keeps the comma in an expires date inside its segment. Dictionary.Add throws on a
        // repeated key.
        foreach (string cookieValue in cookieValues)
        {
            string[] cookieParts = cookieValue.Split(separator : '=');
            cookieAttributes.Add(key : cookieParts.First(), value : cookieParts.Last());
        }

        // The first segment is the cookie value itself, taken whole; path and domain default to
        // "/" and the request host.
        Cookie cookie = new(name : name, value : cookieValues.First(), path : "/", domain : uri.Host);
        foreach (KeyValuePair<string, string> pair in cookieAttributes)
        {
            // Keys are matched case-insensitively; keys not listed below are ignored.
            switch (pair.Key.ToLower())
            {
                case "expires":
                {
                    // ParseExact throws FormatException for any other layout; with en-US names,
                    // "Thu, 23 Mar 2023 10:50:13 GMT" parses.
                    cookie.Expires = DateTime.ParseExact(s : pair.Value,
                                                         format : "ddd, d MMM yyyy HH:mm:ss GMT",
                                                         provider : System.Globalization.CultureInfo
                                                                          .GetCultureInfoByIetfLanguageTag(name : "en-us"),
                                                         style : System.Globalization.DateTimeStyles.AdjustToUniversal);
                    break;
                }
                case "expired":
                {
                    // bool.Parse accepts only true or false, in any letter case, and throws
                    // otherwise.
                    cookie.Expired = bool.Parse(value : pair.Value);
                    break;
                }
                case "secure":
                {
                    cookie.Secure = pair.Value.ToLower() == "secure";
                    break;
                }
                case "path":
                {
                    cookie.Path = pair.Value;
                    break;
                }
                case "domain":
                {
                    cookie.Domain = pair.Value;
                    break;
                }
                case "httponly":
                {
                    cookie.HttpOnly = pair.Value.ToLower() == "httponly";
                    break;
                }
                case "comment":
                {
                    cookie.Comment = pair.Value;
                    break;
                }
                case "commenturi":
                {
                    cookie.CommentUri = new Uri(uriString : pair.Value);
                    break;
                }
            }
        }

        // A cookie without expires keeps DateTime.MinValue and stays a session cookie.
        if (!cookie.Expired && cookie.Expires != DateTime.MinValue && cookie.Expires <= DateTime.UtcNow)
        {
            // The check uses UtcNow, so an expires date already past at parse time marks the
            // cookie expired at once.
            cookie.Expired = true;
        }

        return cookie;
    }
}
