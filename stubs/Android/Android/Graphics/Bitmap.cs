// Stands in for Android.Graphics.Bitmap of Mono.Android: an image in memory as ARGB pixels, made blank or
// decoded from PNG, JPEG, BMP or GIF bytes (with StbImageSharp).
using StbImageSharp;

namespace Android.Graphics;

public sealed class Bitmap : Java.Lang.Object
{
    private Bitmap(int width, int height)
    {
        Width = width;
        Height = height;
        Pixels = new int[width * height];
    }

    public int Width { get; }
    public int Height { get; }

    /// <summary>
    /// Row by row, each 0xAARRGGBB.
    /// </summary>
    internal int[] Pixels { get; }

    public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

    internal static Bitmap? Decode(Stream? stream)
    {
        if (stream == null)
            return null;
        var image = ImageResult.FromStream(stream, ColorComponents.RedGreenBlueAlpha);
        var bitmap = new Bitmap(image.Width, image.Height);
        for (var i = 0; i < bitmap.Pixels.Length; i++)
        {
            var p = image.Data.AsSpan(i * 4, 4);
            bitmap.Pixels[i] = (p[3] << 24) | (p[0] << 16) | (p[1] << 8) | p[2];
        }
        return bitmap;
    }

    public sealed class Config : Java.Lang.Object
    {
        private Config()
        {
        }

        public static Config Argb8888 { get; } = new Config();
    }
}
