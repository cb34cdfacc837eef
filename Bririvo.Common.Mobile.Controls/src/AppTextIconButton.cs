/*
 * Shows a font glyph as the button's image: the constructor creates a FontImageSource and binds
 * its glyph, font family, color and size one-way to the button's icon properties.
 */
using Microsoft.Maui.Controls.Shapes;

namespace Bririvo.Common.Mobile.Controls;

public partial class AppTextIconButton : Button
{
	public AppTextIconButton()
    {
        // Assigning a different ImageSource later leaves these bindings on the old source, so the
        // icon properties stop affecting the image.
        ImageSource = new FontImageSource();

        ((FontImageSource)ImageSource).SetBinding(FontImageSource.GlyphProperty, new Binding(nameof(IconGlyph), mode: BindingMode.OneWay, source: this));
        ((FontImageSource)ImageSource).SetBinding(FontImageSource.FontFamilyProperty, new Binding(nameof(IconFontFamily), mode: BindingMode.OneWay, source: this));
        ((FontImageSource)ImageSource).SetBinding(FontImageSource.ColorProperty, new Binding(nameof(IconColor), mode: BindingMode.OneWay, source: this));
        ((FontImageSource)ImageSource).SetBinding(FontImageSource.SizeProperty, new Binding(nameof(IconSize), mode: BindingMode.OneWay, source: this));
    }
}
