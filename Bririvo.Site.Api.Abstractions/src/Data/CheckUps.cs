/*
 * Declares the request and result shapes for the /CheckUps routes. GetCheckUps returns a list of
 * CheckUpItem, while GetCheckUpDetails is marked obsolete. Both result types carry prices as long
 * values and add computed flags marked JsonIgnore. Those flags are never serialized and are
 * recomputed from the received fields wherever the object is used.
 */
using Bririvo.Site.Api.Abstractions.Data.Base;
using System.Collections.Generic;
using Bririvo.Site.Api.Abstractions.Data;
using System.Net.Http;
using Newtonsoft.Json;

namespace Bririvo.Site.Api.Abstractions.Data;

public class CheckUps
{
    public class GetCheckUps
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/CheckUps/GetCheckUps", HttpMethod.Post) { }
        }

        public class Result : List<CheckUpItem>
        {

        }
    }

    [Obsolete("Не используется")]
    public class GetCheckUpDetails
    {
        public class ClientRequest : ClientRequestBase
        {
            public ClientRequest() : base("/CheckUps/GetCheckUpDetails", HttpMethod.Post) { }

            public int CheckUpId { get; set; }
        }

        public class Result
        {
            public string CodeName { get; set; }

            public string Name { get; set; }

            public string Annotation { get; set; }

            public string Description { get; set; }

            public long Price { get; set; }

            public long? CrossedPrice { get; set; }

            public bool IsAppointment { get; set; }

            public int? SpecializationId { get; set; }

            [JsonIgnore]
            public bool IsAppointmentAllowed => SpecializationId.HasValue && IsAppointment;
        }
    }


    public class CheckUpItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Annotation { get; set; }

        public string Description { get; set; }

        public long Price { get; set; }

        public long? CrossedPrice { get; set; }

        public bool IsAppointment { get; set; }

        public int? SpecializationId { get; set; }

        [JsonIgnore]
        public bool IsShowPrice => Price > 0;

        /// <summary>
        /// Comparing a null CrossedPrice with 0 gives false, so a missing crossed price stays
        /// hidden. For example, Price 500 with CrossedPrice 700 shows both prices, while Price 0
        /// hides both.
        /// </summary>
        [JsonIgnore]
        public bool IsShowCrossedPrice => IsShowPrice && CrossedPrice > 0;

        /// <summary>
        /// An appointment is allowed only when a specialization is set and IsAppointment is true.
        /// For example, SpecializationId null with IsAppointment true gives false.
        /// </summary>
        [JsonIgnore]
        public bool IsAppointmentAllowed => SpecializationId.HasValue && IsAppointment;
    }
}
