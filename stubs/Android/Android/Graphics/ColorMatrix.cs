// Stands in for Android.Graphics.ColorMatrix, ColorFilter, ColorMatrixColorFilter and RenderEffect of
// Mono.Android: a 4x5 matrix applied to each pixel's R, G, B, A (0..255) plus an offset, clamped to 0..255.
namespace Android.Graphics;

public class ColorMatrix : Java.Lang.Object
{
    internal float[] Array { get; private set; } =
    {
        1, 0, 0, 0, 0,
        0, 1, 0, 0, 0,
        0, 0, 1, 0, 0,
        0, 0, 0, 1, 0
    };

    public void Set(float[] src) => Array = (float[])src.Clone();
}

public abstract class ColorFilter : Java.Lang.Object
{
    internal abstract int Filter(int argb);
}

public class ColorMatrixColorFilter : ColorFilter
{
    private readonly float[] _m;

    public ColorMatrixColorFilter(ColorMatrix matrix) => _m = (float[])matrix.Array.Clone();

    internal override int Filter(int argb)
    {
        float a = (argb >> 24) & 0xFF, r = (argb >> 16) & 0xFF, g = (argb >> 8) & 0xFF, b = argb & 0xFF;
        int Row(int i) => (int)Math.Clamp(MathF.Round(_m[i] * r + _m[i + 1] * g + _m[i + 2] * b + _m[i + 3] * a + _m[i + 4]), 0, 255);
        return (Row(15) << 24) | (Row(0) << 16) | (Row(5) << 8) | Row(10);
    }
}

public sealed class RenderEffect : Java.Lang.Object
{
    private RenderEffect(ColorFilter colorFilter) => ColorFilter = colorFilter;

    internal ColorFilter ColorFilter { get; }

    /// <summary>
    /// Android applies this filter whenever the view is drawn; this stub only keeps the filter, and
    /// View only stores the effect it is given.
    /// </summary>
    public static RenderEffect CreateColorFilterEffect(ColorFilter colorFilter) => new RenderEffect(colorFilter);
}
