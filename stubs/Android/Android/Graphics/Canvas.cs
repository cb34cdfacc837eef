// Stands in for Android.Graphics.Canvas and Paint of Mono.Android: drawing one bitmap onto another, through the
// paint's colour filter.
namespace Android.Graphics;

public class Canvas : Java.Lang.Object
{
    private readonly Bitmap _bitmap;

    public Canvas(Bitmap bitmap) => _bitmap = bitmap;

    public void DrawBitmap(Bitmap bitmap, float left, float top, Paint? paint)
    {
        int x0 = (int)left, y0 = (int)top;
        for (var y = Math.Max(0, -y0); y < bitmap.Height && y + y0 < _bitmap.Height; y++)
        for (var x = Math.Max(0, -x0); x < bitmap.Width && x + x0 < _bitmap.Width; x++)
        {
            var color = bitmap.Pixels[y * bitmap.Width + x];
            _bitmap.Pixels[(y + y0) * _bitmap.Width + x + x0] = paint?.ColorFilter?.Filter(color) ?? color;
        }
    }
}

public class Paint : Java.Lang.Object
{
    public ColorFilter? ColorFilter { get; private set; }

    public ColorFilter? SetColorFilter(ColorFilter? filter) => ColorFilter = filter;
}
