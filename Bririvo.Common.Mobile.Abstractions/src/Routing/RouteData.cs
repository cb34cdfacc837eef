/*
 * Pairs a stored route path with a parameter dictionary, and builds Url by prefixing that path
 * with zero to three slashes chosen by Relative.
 */
using System.Collections.Generic;

namespace Bririvo.Common.Mobile.Abstractions.Routing;

public class RouteData
{
    private string _url;
    public Dictionary<string, object> Parameters { get; } = [];
    public RouteData(string url)
    {
        this._url = url;
    }
    public RouteData(string url, Dictionary<string, object> parameters) : this(url)
    {
        // Copies entries into this instance's own dictionary, so later changes to the passed
        // dictionary do not reach Parameters.
        foreach (var kvp in parameters)
            this.Parameters[kvp.Key] = kvp.Value;
    }
    public string Url
    {
        get
        {
            var routeString = "";
            // Default adds no prefix; for example, TwoSlashes with path "home" yields "//home".
            if (this.Relative == RouteDataRelative.OneSlash) routeString = "/";
            else if (this.Relative == RouteDataRelative.TwoSlashes) routeString = "//";
            else if (this.Relative == RouteDataRelative.ThreeSlashes) routeString = "///";
            return routeString + _url;
        }
    }
    public RouteDataRelative Relative { get; set; }
}

public enum RouteDataRelative
{
    Default,
    OneSlash,
    TwoSlashes,
    ThreeSlashes
}
