// Stands in for Android.Content.Intent of Mono.Android: a request to start an activity, with its action, data,
// MIME type, target package and extras.
using Android.OS;

namespace Android.Content;

public class Intent : Java.Lang.Object
{
    public const string ActionInsert = "android.intent.action.INSERT";
    public const string ActionView = "android.intent.action.VIEW";

    private readonly Dictionary<string, object?> _extras = new();

    public Intent(string? action) => Action = action;

    public string? Action { get; }
    public Android.Net.Uri? Data { get; private set; }
    public string? Type { get; private set; }
    public string? Package { get; private set; }
    public IReadOnlyDictionary<string, object?> Extras => _extras;

    /// <summary>
    /// Unlike Android, where setData clears a type set earlier and setType clears the data, this
    /// stub keeps both.
    /// </summary>
    public Intent SetData(Android.Net.Uri? data)
    {
        Data = data;
        return this;
    }

    public Intent SetType(string? type)
    {
        Type = type;
        return this;
    }

    public Intent SetPackage(string? packageName)
    {
        Package = packageName;
        return this;
    }

    public Intent PutExtra(string? name, string? value)
    {
        _extras[name ?? string.Empty] = value;
        return this;
    }

    public Intent PutParcelableArrayListExtra(string? name, IList<IParcelable>? value)
    {
        _extras[name ?? string.Empty] = value?.ToList();
        return this;
    }
}
