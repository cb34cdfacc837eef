// Stands in for the image source handlers of Microsoft.Maui.Controls.Compatibility on Android
// (IImageSourceHandler, FileImageSourceHandler, StreamImagesourceHandler, ImageLoaderSourceHandler): each loads
// its kind of ImageSource into a Bitmap, or gives null when there is nothing to load.
using Android.Content;
using Android.Graphics;

namespace Microsoft.Maui.Controls.Compatibility.Platform.Android;

public interface IImageSourceHandler
{
    Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default);
}

public sealed class FileImageSourceHandler : IImageSourceHandler
{
    public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
    {
        var file = (imagesource as FileImageSource)?.File;
        // A name that is not an existing file path gives null here, and the context is ignored;
        // the compatibility handler would look such a name up as an Android drawable resource
        // through the context.
        if (string.IsNullOrEmpty(file) || !File.Exists(file))
            return Task.FromResult<Bitmap>(null!);
        using var stream = File.OpenRead(file);
        return Task.FromResult(Bitmap.Decode(stream)!);
    }
}

public sealed class StreamImagesourceHandler : IImageSourceHandler
{
    public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
    {
        if (imagesource is not StreamImageSource { Stream: not null } source)
            return null!;
        using var stream = await source.Stream(cancelationToken).ConfigureAwait(false);
        return Bitmap.Decode(stream)!;
    }
}

public sealed class ImageLoaderSourceHandler : IImageSourceHandler
{
    private static readonly HttpClient Client = new();

    public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
    {
        if (imagesource is not UriImageSource { Uri: not null } source)
            return null!;
        using var stream = await Client.GetStreamAsync(source.Uri, cancelationToken).ConfigureAwait(false);
        return Bitmap.Decode(stream)!;
    }
}
