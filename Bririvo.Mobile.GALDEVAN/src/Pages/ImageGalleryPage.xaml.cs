/*
 * Loads one gallery's images: navigation sets GalleryId from the query string, and
 * RetrieveDataAsync parses it and fetches that gallery through DataService, returning its Data or
 * null.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(GalleryId), nameof(GalleryId))]
public partial class ImageGalleryPage : AppDetailsPage
{
    public ImageGalleryPage()
    {
        InitializeComponent();

        // If the resource is missing, the page keeps no control template.
        ControlTemplate = App.Current.Resources.TryGetValue("AppPageBaseControlTemplate", out var contentPageControlTemplate)
            ? (ControlTemplate)contentPageControlTemplate
            : default;
    }


    public string GalleryId { get; set; }

    protected override async Task<object> RetrieveDataAsync(bool refresh)
    {
        // Guid.Parse throws when GalleryId is null or not a valid GUID.
        var gallery = await DataService.Images.GetImagesByGallery(Guid.Parse(GalleryId), refresh);

        return gallery?.Data;
    }
}
