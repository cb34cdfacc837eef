// Stands in for Android.Content.Res.Resources and Configuration of Mono.Android: the system's resources and
// their configuration, of which the user's font scale (1 = the default text size) is read.
namespace Android.Content.Res;

public class Resources : Java.Lang.Object
{
    public static Resources System { get; } = new Resources();

    public Configuration Configuration { get; } = new Configuration();
}

public class Configuration : Java.Lang.Object
{
    public float FontScale { get; set; } = 1f;
}
