// Stands in for Android.Webkit.CookieManager of Mono.Android: the app-wide cookie store that the WebView and the
// HTTP handlers share, kept in memory per host. A cookie set with a past Expires or a Max-Age of 0 is removed.
using System.Globalization;

namespace Android.Webkit;

public interface IValueCallback
{
    void OnReceiveValue(Java.Lang.Object? value);
}

public class CookieManager : Java.Lang.Object
{
    private readonly Dictionary<string, Dictionary<string, string>> _cookies = new(StringComparer.OrdinalIgnoreCase);

    public static CookieManager? Instance { get; } = new CookieManager();

    /// <summary>
    /// The cookies for the URL's host as "name=value; name2=value2", or null when there are none.
    /// </summary>
    public string? GetCookie(string? url)
    {
        lock (_cookies)
        {
            if (url == null || !_cookies.TryGetValue(new System.Uri(url).Host, out var cookies) || cookies.Count == 0)
                return null;
            return string.Join("; ", cookies.Select(o => o.Key + "=" + o.Value));
        }
    }

    /// <summary>
    /// Stores a cookie given as a Set-Cookie value ("name=value; Path=/; Expires=...") for the URL's host.
    /// </summary>
    public void SetCookie(string? url, string? value)
    {
        if (url == null || string.IsNullOrWhiteSpace(value))
            return;
        var parts = value.Split(';', StringSplitOptions.TrimEntries);
        var eq = parts[0].IndexOf('=');
        if (eq <= 0)
            return;
        var name = parts[0].Substring(0, eq);
        var expired = parts.Skip(1).Any(IsExpiry);

        lock (_cookies)
        {
            var host = new System.Uri(url).Host;
            if (!_cookies.TryGetValue(host, out var cookies))
                _cookies[host] = cookies = new Dictionary<string, string>();
            if (expired)
                cookies.Remove(name);
            else
                cookies[name] = parts[0].Substring(eq + 1);
        }
    }

    public void RemoveAllCookies(IValueCallback? callback)
    {
        bool removed;
        lock (_cookies)
        {
            removed = _cookies.Values.Any(o => o.Count > 0);
            _cookies.Clear();
        }
        callback?.OnReceiveValue(new Java.Lang.Boolean(removed));
    }

    /// <summary>
    /// Writes the store to persistent storage on a phone; this store lives in memory only.
    /// </summary>
    public void Flush()
    {
    }

    private static bool IsExpiry(string attribute)
    {
        var eq = attribute.IndexOf('=');
        if (eq <= 0)
            return false;
        var key = attribute.Substring(0, eq);
        var value = attribute.Substring(eq + 1);
        if (key.Equals("Max-Age", StringComparison.OrdinalIgnoreCase))
            return int.TryParse(value, out var seconds) && seconds <= 0;
        if (key.Equals("Expires", StringComparison.OrdinalIgnoreCase))
            return DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var expires)
                && expires <= DateTimeOffset.UtcNow;
        return false;
    }
}
