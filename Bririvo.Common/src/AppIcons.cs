namespace Bririvo.Common;

/// <summary>
/// Glyphs of the icon font (Font Awesome) that views name directly.
/// </summary>
public static class AppIcons
{
    public const string SEARCH = "\uF002";
    public const string CROSS = "\uF00D";
}
