/*
 * Applies brightness and contrast to the Android ImageView behind a MAUI Image by loading the
 * bound ImageSource into a bitmap and passing it through a colour matrix. Attaching, or changing
 * ImageSource, Brightness or Contrast, reloads the bitmap from scratch. Changes made before
 * attachment are dropped because the platform view is not yet set. On API 31 and later the matrix
 * is applied as a render effect on the view; earlier versions draw a new filtered bitmap instead.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;

using Java.Lang;

using Microsoft.Maui.Controls.Compatibility.Platform.Android;

using Exception = System.Exception;
using Math = System.Math;
using Paint = Android.Graphics.Paint;

namespace Bririvo.Common.Mobile.Controls.Behaviors;

public class AdjustableImageBehavior : PlatformBehavior<Image, ImageView>
{
    public const double DefaultBrightness = 0.0;
    /// <summary>
    /// Brightness is added to each colour channel, so the range runs from forcing every channel to
    /// 0 up to forcing every channel to 255.
    /// </summary>
    public const double MinBrightness = -255.0;
    public const double MaxBrightness = 255.0;
    
    public const double DefaultContrast = 1.0;
    /// <summary>
    /// Contrast multiplies each colour channel. At 0 every pixel becomes black with its alpha kept,
    /// and at 1 the image is unchanged.
    /// </summary>
    public const double MinContrast = 0.0;
    public const double MaxContrast = 10.0;

    /// <summary>
    /// Platform view captured in OnAttachedTo. It stays null until then, so OnChanged does nothing.
    /// </summary>
    private ImageView ImageView;

    private bool _isProcessing;

    public static readonly BindableProperty ImageSourceProperty =
        BindableProperty.Create(
            propertyName: nameof(ImageSource),
            returnType: typeof(ImageSource),
            declaringType: typeof(AdjustableImageBehavior),
            propertyChanged: OnChanged
        );

    public static readonly BindableProperty BrightnessProperty =
        BindableProperty.Create(
            propertyName: nameof(Brightness),
            returnType: typeof(double),
            declaringType: typeof(AdjustableImageBehavior),
            propertyChanged: OnChanged,
            defaultValue: DefaultBrightness
        );

    public static readonly BindableProperty ContrastProperty =
        BindableProperty.Create(
            propertyName: nameof(Contrast),
            returnType: typeof(double),
            declaringType: typeof(AdjustableImageBehavior),
            propertyChanged: OnChanged,
            defaultValue: DefaultContrast
        );


    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    public double Brightness
    {
        get => (double)GetValue(BrightnessProperty);
        // The clamp applies only when the value is set through this property, e.g. 300 becomes 255
        // and -400 becomes -255. A binding that writes BrightnessProperty directly is not clamped.
        set => SetValue(BrightnessProperty, Math.Min(MaxBrightness, Math.Max(value, MinBrightness)));
    }
    
    public double Contrast
    {
        get => (double)GetValue(ContrastProperty);
        set => SetValue(ContrastProperty, Math.Min(MaxContrast, Math.Max(value, MinContrast)));
    }

    /// <summary>
    /// True when either value differs exactly from its default. When both are at their defaults,
    /// the bitmap is shown unfiltered and any earlier render effect is cleared.
    /// </summary>
    public bool Adjust => Brightness != DefaultBrightness || Contrast != DefaultContrast;


    private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var htmlLabelImageViewBehavior = (AdjustableImageBehavior)bindable;

        // With no view to draw on, the change is ignored; OnAttachedTo later loads the image using
        // the values current at that time.
        if (htmlLabelImageViewBehavior.ImageView is null)
        {
            return;
        }

        if (htmlLabelImageViewBehavior.ImageSource is null)
        {
            htmlLabelImageViewBehavior.SetEmptyImage();
            return;
        }

        // Not awaited, so each change starts its own reload, and these reloads can overlap.
        _ = htmlLabelImageViewBehavior.SetImageAsync();
    }

    protected override void OnAttachedTo(Image bindable, ImageView platformView)
    {
        ImageView = platformView;
        _ = SetImageAsync();
    }

    protected override void OnDetachedFrom(Image bindable, ImageView platformView)
    {
        _ = SetImageAsync();
    }

    private async Task<Bitmap> GetImageAsync()
    {
        IImageSourceHandler imageSourceHandler = null;
        // Picks the Compatibility loader that matches the source type. Any other ImageSource
        // subtype leaves the handler null, and SetImageAsync turns that into an empty image.
        switch (ImageSource)
        {
            case UriImageSource:
                imageSourceHandler = new ImageLoaderSourceHandler();
                break;
            case FileImageSource:
                imageSourceHandler = new FileImageSourceHandler();
                break;
            case StreamImageSource:
                imageSourceHandler = new StreamImagesourceHandler();
                break;
        }

        return imageSourceHandler is null
            ? null
            : await imageSourceHandler.LoadImageAsync(ImageSource, ImageView.Context);
    }

    private async Task SetImageAsync()
    {
        var bitmap = await GetImageAsync();

        if (bitmap is null)
        {
            SetEmptyImage();
            return;
        }
        
        if (Adjust)
        {
            // From API 31 the loaded bitmap is shown as is and the view renders it through the
            // colour filter. Below that, the pixels themselves are redrawn.
            if (OperatingSystem.IsAndroidVersionAtLeast(31))
            {
                var effect = Brightness != DefaultBrightness || Contrast != DefaultContrast
                    ? RenderEffect.CreateColorFilterEffect(new ColorMatrixColorFilter(GetColorMatrix((float)Brightness, (float)Contrast)))
                    : null;
                ImageView.SetRenderEffect(effect);
            }
            else
            {
                bitmap = GetAdjustedBitmap(bitmap);
            }
        }
        else if (OperatingSystem.IsAndroidVersionAtLeast(31))
        {
            ImageView.SetRenderEffect(null);
        }

        ImageView.SetImageBitmap(bitmap);
        bitmap?.Dispose();

        GC.Collect();
    }

    private void SetEmptyImage() 
        => ImageView.SetImageBitmap(null);


    private Bitmap GetAdjustedBitmap(Bitmap srcBmp)
    {
        // The target is ARGB_8888 at the source size, so the filtered copy keeps alpha and the
        // original dimensions.
        Bitmap bitmap = Bitmap.CreateBitmap(
            srcBmp.Width,
            srcBmp.Height,
            Bitmap.Config.Argb8888
        );

        var canvas = new Canvas(bitmap);
        var paint = new Paint();
            
        var colorMatrix = GetColorMatrix((float)Brightness, (float)Contrast);
        paint.SetColorFilter( new ColorMatrixColorFilter(colorMatrix));

        // Drawing through the paint applies the matrix to every pixel as it is written into the
        // new bitmap; the source bitmap is not modified.
        canvas.DrawBitmap(srcBmp, 0, 0, paint);
        canvas.Dispose();
        paint.Dispose();
        colorMatrix.Dispose();
            
        return bitmap;
    }

    private ColorMatrix GetColorMatrix(float brightness, float contrast)
    {
        ColorMatrix colorMatrix = new();

        // Each colour channel becomes contrast times input plus brightness, and alpha passes
        // through. Android clamps results to 0..255. Example: contrast 1.5 and brightness 20 map a
        // channel of 100 to 170, and 200 to 320, which is clamped to 255.
        colorMatrix.Set(new[]
        {
            contrast, 0,        0,        0, brightness,
            0,        contrast, 0,        0, brightness,
            0,        0,        contrast, 0, brightness, 
            0,        0,        0,        1, 0 
        });
            
        return colorMatrix;
    }
}
