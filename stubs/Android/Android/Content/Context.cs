// Stands in for Android.Content.Context of Mono.Android: what starts activities; here it keeps every intent it
// is asked to start, in order, so that a caller can see what the app opened.
namespace Android.Content;

public abstract class Context : Java.Lang.Object
{
    private readonly List<Intent> _startedIntents = new();

    public IReadOnlyList<Intent> StartedIntents
    {
        get
        {
            lock (_startedIntents)
                return _startedIntents.ToList();
        }
    }

    public virtual void StartActivity(Intent intent)
    {
        lock (_startedIntents)
            _startedIntents.Add(intent);
    }
}
