// Stands in for AndroidX.Browser.CustomTabs.CustomTabsIntent of Xamarin.AndroidX.Browser: a page opened in the
// browser's in-app tab, started as a VIEW intent of the URL.
namespace AndroidX.Browser.CustomTabs;

public class CustomTabsIntent : Java.Lang.Object
{
    private CustomTabsIntent(bool showTitle)
    {
        ShowTitle = showTitle;
        Intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
    }

    public Android.Content.Intent Intent { get; }

    public bool ShowTitle { get; }

    public void LaunchUrl(Android.Content.Context? context, Android.Net.Uri? url)
    {
        Intent.SetData(url);
        context!.StartActivity(Intent);
    }

    public class Builder : Java.Lang.Object
    {
        private bool _showTitle;

        public Builder SetShowTitle(bool showTitle)
        {
            _showTitle = showTitle;
            return this;
        }

        public CustomTabsIntent Build() => new CustomTabsIntent(_showTitle);
    }
}
