// Stands in for Android.Graphics.Drawables (Drawable, BitmapDrawable) of Mono.Android: what an ImageView shows.
namespace Android.Graphics.Drawables;

public abstract class Drawable : Java.Lang.Object
{
}

public class BitmapDrawable : Drawable
{
    public BitmapDrawable(Bitmap? bitmap) => Bitmap = bitmap;

    public Bitmap? Bitmap { get; }
}
