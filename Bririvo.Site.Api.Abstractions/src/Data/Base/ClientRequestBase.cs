/*
 * Base for every API request. It fixes the endpoint path and HTTP method at construction and marks
 * them and both flags JsonIgnore, so only Context and subclass fields are serialized.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace Bririvo.Site.Api.Abstractions.Data.Base
{
    public abstract class ClientRequestBase
    {
        /// <summary>
        /// Unless a subclass passes other values, the API secret is required and response caching
        /// is off.
        /// </summary>
        public ClientRequestBase(string endpoint, HttpMethod method, bool apiSecretRequired = true, bool useResponseCaching = false)
        {
            EndPoint = endpoint;
            Method = method;
            ApiSecretRequired = apiSecretRequired;
            UseResponseCaching = useResponseCaching;
        }

        [JsonIgnore] public string EndPoint { get; }
        [JsonIgnore] public HttpMethod Method { get; }
        public ClientRequestContext Context { get; set; }

        [JsonIgnore]
        public bool ApiSecretRequired { get; }

        [JsonIgnore]
        public bool UseResponseCaching { get; }
    }
}

namespace Bririvo.Site.Api.Abstractions
{
    /// <summary>
    /// Gives the origin of a request; Undefined is the zero value, so it is what an unset Context
    /// holds.
    /// </summary>
    public enum ClientRequestContext
    {
        Undefined,
        Browser,
        MobileApp,
        Server
    }
}
