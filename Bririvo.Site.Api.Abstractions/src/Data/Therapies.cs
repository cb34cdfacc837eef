/*
 * Request and response contracts for therapy endpoints. Each operation class pairs a ClientRequest
 * with a Result. The ClientRequest fixes its path and POST method in its constructor and may add a
 * filter id. Every list query returns a plain list of TherapyItem, and the details query returns
 * the counts-and-gallery shape of MethodDetailsItemBase. None of these requests derives from
 * ClientPageRequestBase, so unlike the video lists they carry no Skip or Take.
 */
using System.Collections.Generic;
using System.Net.Http;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data
{
    /// <summary>
    /// Serves only as a grouping scope for the operation classes below.
    /// </summary>
    public class Therapies
    {
        public class GetTherapyDetails
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapyDetails", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Id of the therapy whose details are requested.
                /// </summary>
                public int TherapyId { get; set; }
            }

            /// <summary>
            /// Adds nothing, so the endpoint gets its own named result type with the inherited
            /// detail fields.
            /// </summary>
            public class Result : MethodDetailsItemBase
            {
            }
        }

        public class GetTherapies
        {
            /// <summary>
            /// Has no filter fields, so the serialized request holds only Context.
            /// </summary>
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapies", HttpMethod.Post)
                {
                }
            }

            /// <summary>
            /// Empty subclass of List&lt;TherapyItem&gt;, so the response deserializes from a JSON
            /// array into a named type.
            /// </summary>
            public class Result : List<TherapyItem>
            {
            }
        }

        public class GetTherapiesByArticle
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapiesByArticle", HttpMethod.Post)
                {
                }

                /// <summary>
                /// Single integer filter; each sibling request below follows the same shape with a
                /// different id name.
                /// </summary>
                public int ArticleId { get; set; }
            }

            public class Result : List<TherapyItem>
            {
            }
        }

        public class GetTherapiesByDepartment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapiesByDepartment", HttpMethod.Post)
                {
                }

                public int DepartmentId { get; set; }
            }

            public class Result : List<TherapyItem>
            {
            }
        }

        public class GetTherapiesByDepartmentSection
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapiesByDepartmentSection", HttpMethod.Post)
                {
                }

                /// <summary>
                /// SectionId is a separate filter from the DepartmentId used by
                /// GetTherapiesByDepartment.
                /// </summary>
                public int SectionId { get; set; }
            }

            public class Result : List<TherapyItem>
            {
            }
        }

        public class GetTherapiesByDisease
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapiesByDisease", HttpMethod.Post)
                {
                }

                public int DiseaseId { get; set; }
            }

            public class Result : List<TherapyItem>
            {
            }
        }

        public class GetTherapiesByEquipment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapiesByEquipment", HttpMethod.Post)
                {
                }

                public int EquipmentId { get; set; }
            }

            public class Result : List<TherapyItem>
            {
            }
        }

        public class GetTherapiesByVideo
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Therapies/GetTherapiesByVideo", HttpMethod.Post)
                {
                }

                public int VideoId { get; set; }
            }

            public class Result : List<TherapyItem>
            {
            }
        }

        /// <summary>
        /// Adds nothing to MethodItemBase, so a therapy's title is its Name.
        /// </summary>
        public class TherapyItem : MethodItemBase
        {
        }
    }
}
