/*
 * Creates the MAUI app with the community toolkit, Syncfusion core, the barcode reader and the
 * app's fonts.
 */
using CommunityToolkit.Maui;
using Syncfusion.Maui.Core.Hosting;
using ZXing.Net.Maui.Controls;

namespace Bririvo.Mobile.GALDEVAN;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .ConfigureSyncfusionCore()
            .UseBarcodeReader()
            .ConfigureFonts(fonts =>
            {
                // Views name fonts by these aliases, not by the file names; Fas and Fab hold the
                // solid and brands icon glyphs.
                fonts.AddFont("fa-solid-900.ttf", "Fas");
                fonts.AddFont("fa-brands-400.ttf", "Fab");
                fonts.AddFont("FiraSansCondensed-Regular.ttf", "FiraSansCondensed");
                fonts.AddFont("FiraSansCondensed-Bold.ttf", "FiraSansCondensedBold");
            });

        return builder.Build();
    }
}
