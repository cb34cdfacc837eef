/*
 * Contracts for confirming a visitor's phone or email with a code and for reading and updating the
 * visitor record. Each phone and email property carries a Newtonsoft converter, so PhoneNumber and
 * MailAddress values are written by those converters instead of by default object serialization.
 * The phone and email operations come in parallel pairs. One checks whether the address is
 * confirmed and can ask for a code, one checks for an active code, one sends a code, and one
 * confirms with the numeric code.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Bririvo.Common;
using Bririvo.Services.Visitors.Abstractions;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data
{
    public class Visitors
    {
        public class IsPhoneConfirmed
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/IsPhoneConfirmed", HttpMethod.Post)
                {
                }

                /// <summary>
                /// The converter replaces Newtonsoft's default property-by-property handling of
                /// PhoneNumber.
                /// </summary>
                [JsonConverter(typeof(PhoneNumberJsonConverter))]
                public PhoneNumber Phone { get; set; }

                /// <summary>
                /// When true, the check also asks for a code to be sent.
                /// </summary>
                public bool SendCode { get; set; }
            }
        }

        public class IsEmailConfirmed
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/IsEmailConfirmed", HttpMethod.Post)
                {
                }

                /// <summary>
                /// MailAddress has no parameterless constructor, and this attribute puts
                /// MailAddressJsonConverter in place of Newtonsoft's default object handling.
                /// </summary>
                [JsonConverter(typeof(MailAddressJsonConverter))]
                public System.Net.Mail.MailAddress Email { get; set; }

                public bool SendCode { get; set; }
            }
        }

        public class IsActivePhoneCodeAvailableAsync
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/IsActivePhoneCodeAvailableAsync", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Uses the same converter as IsPhoneConfirmed, and the request has no other field.
                /// </summary>
                [JsonConverter(typeof(PhoneNumberJsonConverter))]
                public PhoneNumber Phone { get; set; }
            }
        }

        public class IsActiveEmailCodeAvailableAsync
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/IsActiveEmailCodeAvailableAsync", HttpMethod.Post)
                {
                }

                [JsonConverter(typeof(MailAddressJsonConverter))]
                public System.Net.Mail.MailAddress Email { get; set; }
            }
        }

        public class SendPhoneCode
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/SendPhoneCode", HttpMethod.Post)
                {
                }

                [JsonConverter(typeof(PhoneNumberJsonConverter))]
                public PhoneNumber Phone { get; set; }

                /// <summary>
                /// Gateway is a plain string, and this type fixes no set of allowed values.
                /// </summary>
                public string Gateway { get; set; }
            }
        }

        public class SendEmailCode
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/SendEmailCode", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Has only an email field, with no counterpart to the Gateway of SendPhoneCode.
                /// </summary>
                [JsonConverter(typeof(MailAddressJsonConverter))]
                public System.Net.Mail.MailAddress Email { get; set; }
            }
        }

        public class ConfirmPhone
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/ConfirmPhone", HttpMethod.Post)
                {
                }

                [JsonConverter(typeof(PhoneNumberJsonConverter))]
                public PhoneNumber Phone { get; set; }

                /// <summary>
                /// Code is an int, so it is sent as a JSON number rather than text.
                /// </summary>
                public int Code { get; set; }
            }
        }

        public class ConfirmEmail
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/ConfirmEmail", HttpMethod.Post)
                {
                }

                [JsonConverter(typeof(MailAddressJsonConverter))]
                public System.Net.Mail.MailAddress Email { get; set; }

                /// <summary>
                /// Takes the same numeric Code as ConfirmPhone.
                /// </summary>
                public int Code { get; set; }
            }
        }

        public class GetVisitor
        {
            public class ClientRequest : ClientRequestBase
            {
                /// <summary>
                /// Has no fields and no Result type, so only Context is serialized.
                /// </summary>
                public ClientRequest() : base("/Visitors/GetVisitor", HttpMethod.Post)
                {
                }
            }
        }

        public class UpdateVisitorFormData
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Visitors/UpdateVisitorFormData", HttpMethod.Post)
                {
                }

                /// <summary>
                /// The whole VisitorFormData object from the visitors service abstractions is sent
                /// in this one field.
                /// </summary>
                public VisitorFormData FormData { get; set; }
            }
        }
    }
}
