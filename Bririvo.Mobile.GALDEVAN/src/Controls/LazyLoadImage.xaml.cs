/*
 * Wraps an image in a templated ContentView that exposes source, aspect, size and loading state as
 * bindable properties, and after templating mirrors the inner image's loading flag.
 */
using CommunityToolkit.Maui.Views;
using Maui.BindableProperty.Generator.Core;
using System.ComponentModel;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class LazyLoadImage : ContentView
{

    public LazyLoadImage()
    {
        InitializeComponent();
    }

    #region Event Handlers
    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        var image = (Image) GetTemplateChild("image");
        // Two-way binding to the template part named image, so IsLoading follows that image's own
        // loading state.
        SetBinding(LazyLoadImage.IsLoadingProperty, new Binding(nameof(image.IsLoading), BindingMode.TwoWay, converter: null, source: image));
    }
    #endregion

    /// <summary>
    /// Each AutoBindable field is generated into a bindable property.
    /// </summary>
    [AutoBindable]
    private ImageSource _source = null!;

    [AutoBindable]
    private Aspect _aspect = Aspect.AspectFit;

    [AutoBindable]
    private double? _imageWidth;

    [AutoBindable]
    private double? _imageHeight;

    [AutoBindable(DefaultValue = "false")]
    private bool _isLoading;

}
