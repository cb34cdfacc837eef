// Stands in for Syncfusion.Maui.Core.Hosting's ConfigureSyncfusionCore, which registers the controls' platform
// handlers; on plain net10.0 there are no platform handlers to register.
namespace Syncfusion.Maui.Core.Hosting;

public static class AppHostBuilderExtensions
{
    public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
}
