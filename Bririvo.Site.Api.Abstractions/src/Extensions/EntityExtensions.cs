/*
 * Builds image URLs with optional resize query parameters, either from a Uri or from an
 * IApiEntityWithImage, which delegates to the Uri overload.
 */
using Bririvo.Site.Api.Abstractions.Data;

namespace Bririvo.Site.Api.Abstractions.Extensions;

public static class EntityExtensions
{
    public static Uri GetImageUrl(this IApiEntityWithImage entity, int? width = null, int? height = null, string resizeMode = null)
    {
        return entity.ImageUrl == null ? null : entity.ImageUrl.GetImageUrl(width, height, resizeMode);
    }

    public static Uri GetImageUrl(this Uri url, int? width = null, int? height = null, string resizeMode = null)
    {
        if (url == null)
            return null;

        var rawUrl = url.ToString();
        var resizeParams = new Dictionary<string, string>();
        // Lifted comparisons skip a null or non-positive size. For example, width 200, height null
        // and mode "max" append width=200 and rmode=max, and no height.
        if (width > 0)
            resizeParams.Add("width", width.Value.ToString());
        if (height > 0)
            resizeParams.Add("height", height.Value.ToString());
        if (resizeMode != null)
            resizeParams.Add("rmode", resizeMode);
        if (resizeParams.Any())
        {
            rawUrl = rawUrl + "?" + string.Join('&', resizeParams.Select(o => o.Key + "=" + o.Value));
        }

        // The result is relative or absolute to match the input, and any existing
        // query is followed by a second '?'.
        return new Uri(rawUrl, UriKind.RelativeOrAbsolute);
    }
}
