/*
 * A ContentView whose four attributed fields, covering border style, width, margin and content
 * padding, become settable properties; the constructor loads its markup.
 */
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class ContentBlock : ContentView
{
    [AutoBindable]
    private Style _borderStyle;

    [AutoBindable]
    private double _borderWidthRequest;

    [AutoBindable]
    private Thickness _borderMargin;

    [AutoBindable]
    private Thickness _contentPadding;

    public ContentBlock()
    {
        InitializeComponent();
    }
}
