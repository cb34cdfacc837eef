// Stands in for Android.App.Activity of Mono.Android: the app's one screen, which starts the intents it is given
// (kept by Context) and owns the window whose attributes hold the screen brightness.
namespace Android.App;

public class Activity : Android.Content.Context
{
    public Activity() => Window = new Android.Views.Window(this);

    public Android.Views.Window? Window { get; }
}
