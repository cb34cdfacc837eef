// Stands in for CommunityToolkit.Maui.Views.Popup, PopupExtensions.ShowPopupAsync and
// CommunityToolkit.Maui.Core.IPopup (package CommunityToolkit.Maui, Popup v1).
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Views
{
    /// <summary>
    /// A view shown above a page. <see cref="PopupExtensions.ShowPopupAsync"/> shows its content as a
    /// modal page; <see cref="Close"/> removes that page, raises <see cref="Closed"/> and ends the wait
    /// with the result given.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class Popup : Element, IPopup
    {
        private readonly TaskCompletionSource<object?> _result = new();
        private Page? _opener;

        public View? Content { get; set; }

        public Color? Color { get; set; }

        public Size Size { get; set; }

        public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;

        public event EventHandler<PopupClosedEventArgs>? Closed;

        internal Task<object?> Result => _result.Task;

        public void Close(object? result = null) => _ = CloseAsync(result);

        void IPopup.Close() => Close();

        internal async Task ShowAsync(Page opener)
        {
            var page = new ContentPage { Content = Content, BackgroundColor = Color };
            page.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: this));
            _opener = opener;
            await opener.Navigation.PushModalAsync(page, false);
        }

        private async Task CloseAsync(object? result)
        {
            if (_opener is { } opener)
            {
                _opener = null;
                await opener.Navigation.PopModalAsync(false);
            }
            Closed?.Invoke(this, new PopupClosedEventArgs(result));
            _result.TrySetResult(result);
        }
    }

    public static class PopupExtensions
    {
        /// <summary>Shows the popup over the page; the result is what <see cref="Popup.Close"/> was given.</summary>
        public static async Task<object?> ShowPopupAsync(this Page page, Popup popup)
        {
            await popup.ShowAsync(page);
            return await popup.Result;
        }
    }
}

namespace CommunityToolkit.Maui.Core
{
    public interface IPopup
    {
        void Close();
    }

    public class PopupClosedEventArgs(object? result) : EventArgs
    {
        public object? Result { get; } = result;
    }
}
