// Stands in for ZXing.Net.Maui.Controls' UseBarcodeReader, which registers the reader's platform handlers; on plain
// net10.0 there are no platform handlers to register.
namespace ZXing.Net.Maui.Controls;

public static class AppHostBuilderExtensions
{
    public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
}
