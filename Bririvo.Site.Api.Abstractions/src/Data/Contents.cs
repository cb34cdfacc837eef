/*
 * Declares the POST request to /Contents/GetContentDetails, keyed by a Guid ContentId, and its
 * result of a Text string plus a Type string.
 */
using System;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Contents
{
    public class GetContentDetails
    {
        public class ClientRequest : ClientRequestBase
        {
            public Guid ContentId { get; set; }

            public ClientRequest() : base("/Contents/GetContentDetails", HttpMethod.Post) { }
        }

        public class Result
        {
            public string Text { get; set; }

            public string Type { get; set; }
        }
    }
}
