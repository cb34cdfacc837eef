// Stands in for Android.Widget.ImageView of Mono.Android: the platform view of an Image; the bitmap it is given
// is what it shows, as a BitmapDrawable.
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Widget;

public class ImageView : Android.Views.View
{
    public ImageView(Android.Content.Context? context) : base(context)
    {
    }

    public Drawable? Drawable { get; private set; }

    public virtual void SetImageBitmap(Bitmap? bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
}
