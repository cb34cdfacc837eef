/*
 * WebView subclass that reports whether a page load is under way: its constructor subscribes to
 * its own navigation events, raising the flag on Navigating and clearing it on Navigated.
 */
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls
{
    /// <summary>
    /// Собственный WebView с отслеживанием навигации
    /// </summary>
    public partial class AppWebView : WebView
    {
        /// <summary>
        /// The generator turns this field into the bindable IsNavigating property, so bindings see
        /// each change.
        /// </summary>
        [AutoBindable]
        private bool _isNavigating;

        public AppWebView()
        {
            Navigating += AppWebView_Navigating;
            Navigated += AppWebView_Navigated;
        }

        private void AppWebView_Navigating(object sender, WebNavigatingEventArgs e)
            => IsNavigating = true;

        private void AppWebView_Navigated(object sender, WebNavigatedEventArgs e)
            => IsNavigating = false;
    }
}
