/*
 * Turns an entity with an image, or a Uri, into the address the data service gives for an image
 * sized by the bindable Width and Height.
 */
using Maui.BindableProperty.Generator.Core;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Site.Api.Abstractions.Data;
using Bririvo.Site.Api.Abstractions.Extensions;

namespace Bririvo.Mobile.GALDEVAN.Converters.Base;

/// <summary>
/// Адрес изображения нужного размера на сервере изображений.
/// </summary>
public partial class ImageSourceConverterBase : BindableObject
{
    [AutoBindable]
    private double _width;

    [AutoBindable]
    private double _height;

    public string ResizeMode { get; set; }

    /// <summary>
    /// True - запрашивать размер с учётом плотности экрана.
    /// </summary>
    public bool UpscaleToDensity { get; set; }

    protected Uri GetUri(object value)
    {
        // Any other value, or an entity whose image URL is null, yields null.
        var url = value is IApiEntityWithImage entity ? entity.ImageUrl : value as Uri;
        if (url == null)
        {
            return null;
        }

        var density = UpscaleToDensity ? DeviceDisplay.Current.MainDisplayInfo.Density : 1;
        // A relative URL gets the pixel size: Width 100 and Height 50 at density 2.75 ask for 275
        // by 137, the cast dropping the fraction; an absolute URL passes unchanged.
        var sized = url.IsAbsoluteUri ? url : url.GetImageUrl((int)(Width * density), (int)(Height * density), ResizeMode);
        return App.Current.Services.GetService<IDataService>().GetImageUrl(sized);
    }
}
