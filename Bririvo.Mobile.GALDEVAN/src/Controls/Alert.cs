using Bririvo.Common.Mobile.Controls;
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls;

/// <summary>
/// The app's alert: the common AppAlert with its text set through Message and an icon glyph.
/// </summary>
public partial class Alert : AppAlert
{
    [AutoBindable(OnChanged = nameof(OnMessageChanged))]
    private string? _message;

    [AutoBindable]
    private string? _iconGlyph;

    private void OnMessageChanged(string? value) => Text = value;
}
