// Stands in for Android.Net.Uri of Mono.Android: an address parsed from its text.
namespace Android.Net;

public sealed class Uri : Java.Lang.Object
{
    private readonly string _text;

    private Uri(string text) => _text = text;

    public static Uri? Parse(string? uriString) => uriString == null ? null : new Uri(uriString);

    public override string ToString() => _text;
}
