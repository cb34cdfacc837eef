// Stands in for Platform.CurrentActivity of Microsoft.Maui.Essentials on Android, as a static extension of
// Microsoft.Maui.ApplicationModel.Platform: the app's running activity, one for the life of the process.
using Android.App;

namespace Microsoft.Maui.ApplicationModel;

public static class PlatformExtensions
{
    private static readonly Activity Activity = new();

    extension(Platform)
    {
        public static Activity? CurrentActivity => Activity;
    }
}
