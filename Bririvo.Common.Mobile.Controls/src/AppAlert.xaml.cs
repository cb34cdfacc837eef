/*
 * A partial alert control whose visibility follows Text: non-empty text shows it, and each time it
 * becomes visible with VisibleTimeout set, a delayed task hides it again.
 */
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Common.Mobile.Controls;

public partial class AppAlert
{
    [AutoBindable]
    private Style? _borderStyle;

    [AutoBindable]
    private Style? _gridStyle;

    [AutoBindable]
    private Style? _iconStyle;

    [AutoBindable]
    private Style? _textStyle;

    [AutoBindable]
    private string? _text;

    [AutoBindable]
    private TimeSpan? _visibleTimeout;

    public AppAlert()
    {
        InitializeComponent();
        // Starts hidden until non-empty Text is set.
        IsVisible = false;
    }

    protected override void OnPropertyChanged(
        [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(Text))
        {
            IsVisible = !string.IsNullOrEmpty(Text);
        }

        if (propertyName == nameof(IsVisible) && IsVisible)
        {
            if (VisibleTimeout.HasValue)
            {
                // The continuation may run off the UI thread, so hiding is marshalled back to the
                // main thread.
                Task.Delay(VisibleTimeout.Value).ContinueWith(
                    task => MainThread.BeginInvokeOnMainThread(() => IsVisible = false));
            }
        }
    }
}
