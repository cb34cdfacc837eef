// Stands in for Android.Content.ContentValues of Mono.Android: the column values of one row handed to a
// content provider (a contact's data row).
namespace Android.Content;

public sealed class ContentValues : Java.Lang.Object, Android.OS.IParcelable
{
    private readonly Dictionary<string, object?> _values = new();

    public void Put(string? key, string? value) => _values[key ?? string.Empty] = value;

    public void Put(string? key, byte[]? value) => _values[key ?? string.Empty] = value;

    public object? Get(string? key) => _values.GetValueOrDefault(key ?? string.Empty);
}
