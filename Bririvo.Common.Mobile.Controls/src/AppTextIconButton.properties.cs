/*
 * Declares the icon fields that the AutoBindable generator turns into one-way bindable properties,
 * which the constructor then binds to the button's image source.
 */
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Common.Mobile.Controls;

public partial class AppTextIconButton
{
    [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private string? _iconGlyph;
	[AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private string? _iconFontFamily;
	[AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private Color? _iconColor;
	[AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWay))]
    private double _iconSize;

}
