/*
 * Settings for the mobile data service: API base URL, a secret parameter name and value, and image
 * base and fallback URLs.
 */
#region

using System.Diagnostics.CodeAnalysis;

#endregion

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

[SuppressMessage("@Style", "DIV04")]
public class DataServiceOptions
{
    public string? ApiBaseUrl { get; set; }

    public string ApiSecretParam { get; set; }

    public string ApiSecretValue { get; set; }

    public string ImageBaseUrl { get; set; }

    public Uri FallbackImageUrlLight { get; set; }

    public Uri FallbackImageUrlDark { get; set; }
}
