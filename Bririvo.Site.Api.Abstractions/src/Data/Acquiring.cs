/*
 * Declares the request payloads for the /Acquiring routes, one nested class per endpoint. Each
 * nested ClientRequest passes its route and HTTP method to the ClientRequestBase constructor.
 * Callers fill the public properties and hand the object to whatever sends ClientRequestBase
 * instances. The types keep no state beyond those properties. Amounts are long integers, and the
 * deposit email is converted by MailAddressJsonConverter under Newtonsoft.Json.
 */
using Bririvo.Common;
using Bririvo.Site.Api.Abstractions.Data.Base;
using Bririvo.Site.Api.Abstractions.Data;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Mail;
using Bririvo.Services.Acquiring.Abstractions;

namespace Bririvo.Site.Api.Abstractions.Data;

public class Acquiring
{
    public class GetIsReadyForPay
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Acquiring/GetIsReadyForPay", HttpMethod.Post) { }
        }
    }

    public class GetPayOrdersByPayToken
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Acquiring/GetPayOrdersByPayToken", HttpMethod.Post) { }

            public string PayToken { get; set; }
        }
    }

    public class GetPayOrdersByPatient
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Acquiring/GetPayOrdersByPatient", HttpMethod.Post) { }

            public Guid PatientId { get; set; }

            public string PayToken { get; set; }
        }
    }

    public class GetDemoPayOrders
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Acquiring/GetDemoPayOrders", HttpMethod.Post) { }
        }
    }

    public class CreateOrder
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Acquiring/CreateOrder", HttpMethod.Post) { }

            public Guid MerchantOrderId { get; set; }

            public long Amount { get; set; }

            public string Payer { get; set; }

            /// <summary>
            /// Defaults to true, so a request sends pre-authorization unless the caller sets it to
            /// false.
            /// </summary>
            public bool IsPreAuth { get; set; } = true;

            public string Description { get; set; }

            public OrderCreateOptionalParams Optional { get; set; }
        }
    }

    public class CreateDepositOrder
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/Acquiring/CreateDepositOrder", HttpMethod.Post) { }

            public long Amount { get; set; }

            public string Payer { get; set; }

            /// <summary>
            /// MailAddress is not a plain string, so this converter decides how it is written and
            /// read in JSON instead of Newtonsoft's default object handling.
            /// </summary>
            [JsonConverter(typeof(MailAddressJsonConverter))]
            public MailAddress Email { get; set; }

            public Guid PatientId { get; set; }
        }
    }

    public class GetBankOrderStatus
    {
        public class ClientRequest : ClientRequestBase
        {
            /// <summary>
            /// This is the only request in this file that uses GET; every other one posts.
            /// </summary>
            public ClientRequest() : base("/Acquiring/GetBankOrderStatus", HttpMethod.Get) { }

            public string BankOrderId { get; set; }
        }
    }

    public class OperationCallback
    {
        public class ClientRequest : ClientRequestBase
        {
            /// <summary>
            /// This is the only request here that passes false as a third base-constructor
            /// argument, so it is not handled like the others.
            /// </summary>
            public ClientRequest() : base("/Acquiring/OperationCallback", HttpMethod.Post, false) { }

            /// <summary>
            /// These lowercase names are kept as they stand, so with default Newtonsoft settings
            /// they serialize under exactly these field names.
            /// </summary>
            public string orderNumber { get; set; }
            public string mdOrder { get; set; }
            public string operation { get; set; }
            public int status { get; set; }
        }
    }
}
