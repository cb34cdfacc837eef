// Stands in for the namespace CommunityToolkit.Maui.ImageSources (package CommunityToolkit.Maui), which
// Bririvo.Mobile.GALDEVAN's converters import; they use no member of it, so it holds only this marker.
namespace CommunityToolkit.Maui.ImageSources;

internal static class ImageSourcesNamespace;
