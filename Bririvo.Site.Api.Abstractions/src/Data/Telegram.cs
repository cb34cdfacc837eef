/*
 * Defines two requests that look up Telegram by a phone number. Both serialize the number through
 * PhoneNumberJsonConverter instead of default property serialization. GetTelegramUrlByPhone
 * replies with a link and QR image bytes, while CheckTelegramByPhone declares no Result type.
 */
using System;
using System.Net.Http;
using Bririvo.Common;

namespace Bririvo.Site.Api.Abstractions.Data {
    public class Telegram {

        public class GetTelegramUrlByPhone {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Telegram/GetTelegramUrlByPhone", HttpMethod.Post, true) { }

                /// <summary>
                /// The converter decides the JSON form of the number, so a change to PhoneNumber's
                /// shape must be checked against it.
                /// </summary>
                [Newtonsoft.Json.JsonConverter(typeof(PhoneNumberJsonConverter))]
                public PhoneNumber Phone { get; set; }
            }

            public class Result {
                public Uri Url { get; set; }
                /// <summary>
                /// Newtonsoft reads and writes a byte[] as a base64 string, so the JSON carries the
                /// image as text.
                /// </summary>
                public byte[] QrImageData { get; set; }
            }
        }

        /// <summary>
        /// Sends the same phone field as GetTelegramUrlByPhone and leaves the reply type to the
        /// caller.
        /// </summary>
        public class CheckTelegramByPhone {

            public class ClientRequest : Base.ClientRequestBase {
                public ClientRequest() : base("/Telegram/CheckTelegramByPhone", HttpMethod.Post, true) { }

                [Newtonsoft.Json.JsonConverter(typeof(PhoneNumberJsonConverter))]
                public PhoneNumber Phone { get; set; }
            }
        }
    }
}
