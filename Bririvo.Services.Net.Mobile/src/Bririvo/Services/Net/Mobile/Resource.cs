/*
 * Exposes the Android resource designer's IDs under this library's namespace.
 */
namespace Bririvo.Services.Net.Mobile
{
    public class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
