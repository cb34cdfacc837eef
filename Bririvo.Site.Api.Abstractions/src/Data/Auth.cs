/*
 * Describes the POST request to /Auth/GetJwt, which carries an untyped Data object, and its
 * result, which returns the token string with its UTC expiry.
 */
using System;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Auth
{
    /// <summary>
    /// Запросить JWT токен авторизации
    /// </summary>
    public class GetJwt
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Auth/GetJwt", HttpMethod.Post) { }
            public object Data { get; set; }
        }

        public class Result
        {
            public string Token { get; set; }
            public DateTime ExpireUtc { get; set; }
        }
    }
}
