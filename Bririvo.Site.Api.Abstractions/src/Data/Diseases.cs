/*
 * Defines request and response contracts for disease lookups, grouped by nesting inside Diseases.
 * Each lookup pairs a ClientRequest with a Result type. The ClientRequest passes a fixed relative
 * route, POST and useResponseCaching: true to ClientRequestBase. The Result type describes the
 * response shape. GetDiseaseDetails returns one disease with its gallery id and related counts.
 * Every other lookup returns a list of the shared DiseaseItem, filtered by one int id or, for
 * GetDiseases, unfiltered. Callers set the id property after construction, because the
 * constructors fix only route and method.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Bririvo.Site.Api.Abstractions.Data.Base;

namespace Bririvo.Site.Api.Abstractions.Data
{
    /// <summary>
    /// Holds no state or logic; it only namespaces the lookup pairs so each can reuse the names
    /// ClientRequest and Result.
    /// </summary>
    public class Diseases
    {
        public class GetDiseaseDetails
        {
            public class ClientRequest : ClientRequestBase
            {
                /// <summary>
                /// Route, POST and response caching are fixed here and cannot be changed by the
                /// caller; every request class in this file passes the same caching flag.
                /// </summary>
                public ClientRequest() : base("/Diseases/GetDiseaseDetails", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// Defaults to 0 when the caller never assigns it.
                /// </summary>
                public int DiseaseId { get; set; }
            }

            /// <summary>
            /// Details add the gallery id and the counts of the related lists to the list item's fields.
            /// </summary>
            public class Result : DiseaseItem, IApiEntityWithImageGallery
            {
                /// <summary>
                /// Null when the disease has no image gallery.
                /// </summary>
                public  Guid? ImageGalleryId { get; set; }
                /// <summary>
                /// These counts are plain ints that start at 0 in a new instance; they carry sizes
                /// only, not the related items themselves.
                /// </summary>
                public int DepartmentCount { get; set; }
                public int DiagnosticCount { get; set; }
                public int TherapyCount { get; set; }
                public int OperationCount { get; set; }
                public int ArticleCount { get; set; }
                public int OpinionCount { get; set; }
            }
        }

        public class GetDiseases
        {
            public class ClientRequest : ClientRequestBase
            {
                /// <summary>
                /// This request adds no properties, so it sends only what ClientRequestBase carries
                /// and applies no filter.
                /// </summary>
                public ClientRequest() : base("/Diseases/GetDiseases", HttpMethod.Post, useResponseCaching: true)
                {
                }
            }

            /// <summary>
            /// Deriving from List&lt;DiseaseItem&gt; makes the result the list itself, with no
            /// wrapper fields such as paging or totals.
            /// </summary>
            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByArticle
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByArticle", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// The same pattern repeats for each ByX lookup below: one int id names the item to
                /// filter by and defaults to 0 if unset.
                /// </summary>
                public int ArticleId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByDepartment
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByDepartment", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int DepartmentId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByDepartmentSection
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByDepartmentSection", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// The id here is named SectionId, not DepartmentSectionId, even though the route
                /// says DepartmentSection.
                /// </summary>
                public int SectionId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByDiagnostic
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByDiagnostic", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int DiagnosticId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByEmployee
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByEmployee", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int EmployeeId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByOperation
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByOperation", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int OperationId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByTherapy
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByTherapy", HttpMethod.Post, useResponseCaching: true)
                {
                }

                public int TherapyId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        public class GetDiseasesByVideo
        {
            public class ClientRequest : ClientRequestBase
            {
                public ClientRequest() : base("/Diseases/GetDiseasesByVideo", HttpMethod.Post, useResponseCaching: true)
                {
                }

                /// <summary>
                /// Last filter variant; like the others, its Result is a bare
                /// List&lt;DiseaseItem&gt;.
                /// </summary>
                public int VideoId { get; set; }
            }

            public class Result : List<DiseaseItem>
            {
            }
        }

        /// <summary>
        /// Shared list item for all disease lookups; the title comes from Name.
        /// </summary>
        public class DiseaseItem : IApiEntityWithImage, IApiEntityWithTitle
        {
            public int Id { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Reference type, so it starts null in a new instance.
            /// </summary>
            public Uri ImageUrl { get; set; }

            /// <summary>
            /// Explicit implementation, so Title is visible only through IApiEntityWithTitle. It
            /// mirrors Name, which means a null Name gives a null Title.
            /// </summary>
            string IApiEntityWithTitle.Title => Name;
            /// <summary>
            /// Diseases never have a subtitle, so any consumer of the title interface must accept
            /// null here.
            /// </summary>
            string IApiEntityWithTitle.Subtitle => null;
        }
    }
}
