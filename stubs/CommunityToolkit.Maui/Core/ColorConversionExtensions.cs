// Stands in for CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions (package CommunityToolkit.Maui):
// a colour's CMYK parts, and the colour with one of them replaced.
namespace CommunityToolkit.Maui.Core.Extensions;

/// <summary>
/// This stub has only the cyan, magenta and black-key members; the toolkit also offers WithYellow
/// and GetPercentYellow.
/// </summary>
public static class ColorConversionExtensions
{
    public static Color WithCyan(this Color color, double newCyan)
    {
        var (_, m, y, k) = ToCmyk(color);
        return FromCmyk(newCyan, m, y, k, color.Alpha);
    }

    public static Color WithMagenta(this Color color, double newMagenta)
    {
        var (c, _, y, k) = ToCmyk(color);
        return FromCmyk(c, newMagenta, y, k, color.Alpha);
    }

    public static Color WithBlackKey(this Color color, double newBlackKey)
    {
        var (c, m, y, _) = ToCmyk(color);
        return FromCmyk(c, m, y, newBlackKey, color.Alpha);
    }

    public static float GetPercentCyan(this Color color) => (float)ToCmyk(color).C;

    public static float GetPercentMagenta(this Color color) => (float)ToCmyk(color).M;

    public static float GetPercentBlackKey(this Color color) => (float)ToCmyk(color).K;

    private static (double C, double M, double Y, double K) ToCmyk(Color color)
    {
        double k = 1 - Math.Max(color.Red, Math.Max(color.Green, color.Blue));
        if (k >= 1)
            return (0, 0, 0, 1);
        return ((1 - color.Red - k) / (1 - k), (1 - color.Green - k) / (1 - k), (1 - color.Blue - k) / (1 - k), k);
    }

    private static Color FromCmyk(double c, double m, double y, double k, float alpha)
        => new((float)((1 - c) * (1 - k)), (float)((1 - m) * (1 - k)), (float)((1 - y) * (1 - k)), alpha);
}
