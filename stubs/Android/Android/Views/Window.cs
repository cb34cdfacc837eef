// Stands in for Android.Views.Window and WindowManagerLayoutParams of Mono.Android: an activity's window, its
// top view and its layout attributes, of which the screen brightness is used (-1 = the system's, 0..1 = set).
namespace Android.Views;

public class Window : Java.Lang.Object
{
    internal Window(Android.Content.Context context) => DecorView = new View(context);

    public View DecorView { get; }

    public WindowManagerLayoutParams? Attributes { get; set; } = new WindowManagerLayoutParams();
}

public class WindowManagerLayoutParams : Java.Lang.Object
{
    public const float BrightnessOverrideNone = -1f;

    public float ScreenBrightness { get; set; } = BrightnessOverrideNone;

    public int CopyFrom(WindowManagerLayoutParams? o)
    {
        if (o == null || o.ScreenBrightness == ScreenBrightness)
            return 0;
        ScreenBrightness = o.ScreenBrightness;
        return 1;
    }
}
