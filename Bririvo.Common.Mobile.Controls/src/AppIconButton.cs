/*
 * Shows a font glyph as the image of an image button. The AutoBindable generator turns the five
 * attributed fields into bindable properties. On each binding-context change the button creates a
 * new FontImageSource and binds it one-way to those properties.
 */
namespace Bririvo.Common.Mobile.Controls;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Maui.BindableProperty.Generator.Core;

/// <summary>
/// Іконка у кнопці
/// </summary>
public partial class AppIconButton : ImageButton
{
    /// <summary>
    /// Id іконки
    /// </summary>
    [AutoBindable]
    private string _glyph;

    /// <summary>
    /// Ім'я шрифту
    /// </summary>
    [AutoBindable]
    private string _fontFamily;

    /// <summary>
    /// Колір
    /// </summary>
    [AutoBindable]
    private Color _color;

    /// <summary>
    /// Розмір
    /// </summary>
    [AutoBindable]
    private double _size;

    /// <summary>
    /// Масштабування
    /// </summary>
    [AutoBindable]
    private bool _fontAutoScalingEnabled;

    public AppIconButton()
    {
    }

    /// <summary>
    /// Виникає коли контекст змінюється
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Each context change replaces the current image source, so any Source set directly on the
        // button is lost.
        this.Source = new FontImageSource();

        // The bindings take the button itself as source rather than its binding context, and
        // OneWay keeps the image source from writing values back.
        this.Source.SetBinding(FontImageSource.GlyphProperty, new Binding(nameof(Glyph), BindingMode.OneWay, source: this));
        this.Source.SetBinding(FontImageSource.FontFamilyProperty, new Binding(nameof(FontFamily), BindingMode.OneWay, source: this));
        this.Source.SetBinding(FontImageSource.ColorProperty, new Binding(nameof(Color), BindingMode.OneWay, source: this));
        this.Source.SetBinding(FontImageSource.SizeProperty, new Binding(nameof(Size), BindingMode.OneWay, source: this));
        this.Source.SetBinding(FontImageSource.FontAutoScalingEnabledProperty, new Binding(nameof(FontAutoScalingEnabled), BindingMode.OneWay, source: this));
    }
}
