/*
 * Adds Skip and Take paging fields to a request. Both default to zero and, unlike the routing
 * properties, are serialized.
 */
using System.Net.Http;

namespace Bririvo.Site.Api.Abstractions.Data.Base
{
    public class ClientPageRequestBase : ClientRequestBase
    {
        public ClientPageRequestBase(string endpoint, HttpMethod method) : base(endpoint, method)
        {
        }

        public int Take { get; set; }
        public int Skip { get; set; }
    }
}
